using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Closes the application, rebooting the system when asked.
/// </summary>
public interface IAppCloser
{
    /// <summary>
    /// True once a close has started a reboot.
    /// </summary>
    bool RestartFlowStarted { get; }

    void CloseApp(WinExitCodes exitCode, bool reboot = false);
}
