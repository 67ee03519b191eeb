namespace Installer.Models.Enums;

/// <summary>
/// Steps of the main window's step bar.
/// </summary>
public enum LoadingBarStepType
{
    None,
    PreInstall,
    Install,
    Done
}
