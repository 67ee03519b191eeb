using System.Windows.Media;

namespace Installer.Models.ServiceModels;

/// <summary>
/// A background video with the mask laid over it.
/// </summary>
public class BackgroundData
{
    public BackgroundData(Uri source) => Source = source;

    public Uri Source { get; }

    public Brush? OpacityMask { get; init; }
}
