namespace Installer.Models.ServiceModels;

/// <summary>
/// The look of the installer: background and buttons.
/// </summary>
public class InstallerSkinModel
{
    public InstallerSkinModel(BackgroundModel background, ButtonModel button)
    {
        Background = background;
        Button = button;
    }

    public BackgroundModel Background { get; }

    public ButtonModel Button { get; }
}
