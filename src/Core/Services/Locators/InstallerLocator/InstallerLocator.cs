namespace Installer.Core.Services.Locators.InstallerLocator;

/// <summary>
/// Locates the running installer: the executable from the process path, its folder from the
/// application's base directory.
/// </summary>
public class InstallerLocator : IInstallerLocator
{
    public string? GetInstallerExeLocation() =>
        Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);

    public string? GetInstallerExeLocationWithFileName() => Environment.ProcessPath;

    public DirectoryInfo? LocateInstallerDirectory()
    {
        var location = GetInstallerExeLocation();
        return location is null ? null : new DirectoryInfo(location);
    }
}
