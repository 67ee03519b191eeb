namespace Installer.Services.ApplicationServices.AppExitCodeSelector;

/// <summary>
/// Whether the installer runs from an update package.
/// </summary>
public interface IMupModeEnableChecker
{
    /// <summary>
    /// Null when the check failed.
    /// </summary>
    bool? IsEnabled();
}
