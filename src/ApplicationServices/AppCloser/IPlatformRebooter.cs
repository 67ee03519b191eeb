namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Restarts the system.
/// </summary>
public interface IPlatformRebooter
{
    void RebootSystem();
}
