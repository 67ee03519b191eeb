namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;

/// <summary>
/// Reads the version installed on this machine of the product an installer file installs.
/// </summary>
public interface IAppInstalledVersionCollector
{
    /// <summary>
    /// Null when the product is not installed or the version cannot be read.
    /// </summary>
    Version? Collect(string installerPath);
}
