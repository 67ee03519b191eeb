namespace Installer.Services.ApplicationServices.AppStartupPreparer.Helpers;

/// <summary>
/// The installer's version.
/// </summary>
public interface IInstallerVersionDefiner
{
    Version? InstallerVersion { get; }
}
