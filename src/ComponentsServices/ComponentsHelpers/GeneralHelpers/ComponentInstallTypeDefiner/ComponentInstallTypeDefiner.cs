using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

/// <summary>
/// Compares the installer file's version with the installed version of what it installs: nothing
/// installed is a fresh install; an older installed version an update, the same one equal, a newer
/// one a downgrade. When either version is unknown, only the fresh-install answer can be true.
/// </summary>
public class ComponentInstallTypeDefiner : IComponentInstallTypeDefiner
{
    private readonly IAppInstallerVersionCollector _appInstallerVersionCollector;
    private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;

    public ComponentInstallTypeDefiner(
        IAppInstallerVersionCollector appInstallerVersionCollector,
        IAppInstalledVersionCollector appInstalledVersionCollector)
    {
        _appInstallerVersionCollector = appInstallerVersionCollector;
        _appInstalledVersionCollector = appInstalledVersionCollector;
    }

    public bool IsFreshInstall(string installerPath) => _appInstalledVersionCollector.Collect(installerPath) is null;

    public bool IsUpdate(string installerPath) => CompareInstalledWithInstaller(installerPath) < 0;

    public bool IsEqual(string installerPath) => CompareInstalledWithInstaller(installerPath) == 0;

    public bool IsDowngrade(string installerPath) => CompareInstalledWithInstaller(installerPath) > 0;

    /// <summary>
    /// Negative when the installed version is older than the installer's; null when either is
    /// unknown, which makes every comparison above false.
    /// </summary>
    private int? CompareInstalledWithInstaller(string installerPath)
    {
        Version? installedVersion = _appInstalledVersionCollector.Collect(installerPath);
        Version? installerVersion = _appInstallerVersionCollector.Collect(installerPath);

        return installedVersion is null || installerVersion is null
            ? null
            : installedVersion.CompareTo(installerVersion);
    }
}
