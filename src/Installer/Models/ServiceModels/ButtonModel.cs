using System.Windows.Media;

namespace Installer.Models.ServiceModels;

/// <summary>
/// The colour of the installer's buttons.
/// </summary>
public class ButtonModel
{
    public ButtonModel(Color color) => Color = color;

    public Color Color { get; }
}
