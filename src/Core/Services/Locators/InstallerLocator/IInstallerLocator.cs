namespace Installer.Core.Services.Locators.InstallerLocator;

/// <summary>
/// Where the running installer is.
/// </summary>
public interface IInstallerLocator
{
    /// <summary>
    /// The folder of the installer executable.
    /// </summary>
    string? GetInstallerExeLocation();

    /// <summary>
    /// The full path of the installer executable.
    /// </summary>
    string? GetInstallerExeLocationWithFileName();

    DirectoryInfo? LocateInstallerDirectory();
}
