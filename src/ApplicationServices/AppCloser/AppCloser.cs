/*
 * Shuts the installer down. CloseApp closes every window and, if asked, starts a system reboot,
 * then hands off to ShutDownApp. ShutDownApp picks the final exit code through the exit-code
 * selector and shuts the WPF application down with it. RestartFlowStarted records that a reboot
 * was requested, and the IsClosing flag lets the shutdown run at most once per instance. Failures
 * are logged and swallowed, so callers never see an exception.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;

using Installer.Services.ApplicationServices.AppExitCodeSelector;

using System.Diagnostics;
using System.Windows;
using Installer.Models.Extensions;

namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Closes application.
/// </summary>
public class AppCloser : IAppCloser
{
    private readonly IAppExitCodeSelector _appExitCodeSelector;
    private readonly IPlatformRebooter _platformRebooter;
    private readonly IUserInterfaceCloser _userInterfaceCloser;
    
    /// <summary>
    /// Initializes a new <see cref="AppCloser"/> class.
    /// </summary>
    /// <param name="appExitCodeSelector">The <see cref="IAppExitCodeSelector"/>.</param>
    /// <param name="platformRebooter">The <see cref="IPlatformRebooter"/>.</param>
    /// <param name="userInterfaceCloser">The <see cref="IUserInterfaceCloser"/>.</param>
    /// <exception cref="ArgumentNullException">If any of passed arguments are null.</exception>
    public AppCloser(IAppExitCodeSelector appExitCodeSelector, IPlatformRebooter platformRebooter, 
        IUserInterfaceCloser userInterfaceCloser)
    {
        _appExitCodeSelector = appExitCodeSelector ?? 
                               throw new ArgumentNullException(nameof(appExitCodeSelector));
        _platformRebooter = platformRebooter ?? 
                            throw new ArgumentNullException(nameof(platformRebooter));
        _userInterfaceCloser = userInterfaceCloser ?? 
                               throw new ArgumentNullException(nameof(userInterfaceCloser));
    }

    /// <summary>
    /// Set before any shutdown work and never cleared, so only the first ShutDownApp call proceeds;
    /// later calls return at once, even after a failed attempt.
    /// </summary>
    private bool IsClosing { get; set; }

    /// <inheritdoc />
    public bool RestartFlowStarted { get; private set; }

    /// <inheritdoc />
    public void CloseApp(WinExitCodes exitCode, bool reboot = false)
    {
        try
        {
            _userInterfaceCloser.CloseAllWindows();
            if (reboot)
            {
                // Set before RebootSystem, so it reads true even if starting the reboot fails. The
                // rebooter only launches a delayed reboot command and returns, so the shutdown
                // below still runs.
                RestartFlowStarted = true;
                _platformRebooter.RebootSystem();
            }
            ShutDownApp(exitCode, reboot);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }
    }

    /// <summary>
    /// Shuts down the application.
    /// </summary>
    /// <param name="exitCode">Value to send as exit code.</param>
    private void ShutDownApp(WinExitCodes exitCode, bool reboot)
    {
        try
        {
            if (IsClosing)
            {
                return;
            }
            
            IsClosing = true;
            
            // Passing reboot lets the selector report that a reboot was started; for example,
            // SuccessRebootRequired with reboot true becomes NeedReboot in MUP mode.
            var finalExitCode = _appExitCodeSelector.GetExitCode(exitCode, reboot);
            
            Logger.Message($"Exiting application with exit code {finalExitCode}...");
            
            LoggerHelpers.AddMessageWithLoggingEnd();

            Process.GetCurrentProcess().Close();
            
            // Shutdown goes through the dispatcher so that it runs on the UI thread, with the
            // chosen code as the process exit code.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Application.Current.Shutdown(finalExitCode);
            });
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }
    }
}
