namespace Installer.Services.ApplicationServices.AppStartupPreparer.Helpers;

/// <summary>
/// Provides <see cref="InstallerVersion"/> property that represents installer version.
/// </summary>
public class InstallerVersionDefiner : IInstallerVersionDefiner
{
    /// <inheritdoc />
    public Version? InstallerVersion => typeof(App).Assembly.GetName().Version;
}
