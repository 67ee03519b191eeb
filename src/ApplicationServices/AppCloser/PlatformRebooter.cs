using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Provides the ability to reboot the system.
/// </summary>
public class PlatformRebooter : IPlatformRebooter
{
    /// <inheritdoc />
    public void RebootSystem()
    {
        try
        {
            Logger.Message("Rebooting system...");

            // Starts the restart with a three-second delay and returns without waiting; a failure
            // to start is only logged.
            Process.Start("shutdown.exe", "-r -t 3");
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }
    }
}
