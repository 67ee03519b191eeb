namespace Installer.Models.ServiceModels;

/// <summary>
/// The static background image and the video shown instead of it where a media player exists.
/// </summary>
public class BackgroundModel
{
    public BackgroundModel(Uri staticBackground) => StaticBackground = staticBackground;

    public Uri StaticBackground { get; }

    public BackgroundData? DynamicBackground { get; init; }
}
