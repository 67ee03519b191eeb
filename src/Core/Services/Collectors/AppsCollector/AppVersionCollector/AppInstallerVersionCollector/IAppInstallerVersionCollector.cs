namespace Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;

/// <summary>
/// Reads the version of an installer file.
/// </summary>
public interface IAppInstallerVersionCollector
{
    /// <summary>
    /// Null when the file has no readable version.
    /// </summary>
    Version? Collect(string installerPath);
}
