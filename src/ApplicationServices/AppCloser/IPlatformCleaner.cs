namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Removes what the installer left on the system.
/// </summary>
public interface IPlatformCleaner
{
    void CleanUpTemporaryLocations();

    void CleanUpRegistryKeys();
}
