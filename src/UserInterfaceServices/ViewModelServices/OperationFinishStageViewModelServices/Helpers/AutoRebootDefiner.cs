/*
 * Schedules the installer to resume a new installation after the next system start, then closes
 * the application and asks for a reboot. The close happens only when the run-once task was
 * registered. A failed registration leaves the application running and reports false.
 */
using Installer.Core.Utilities.Logging;
using Installer.Core.Models.Enums;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public class AutoRebootDefiner : IAutoRebootDefiner
{
    private readonly IAppCloser _appCloser;
    private readonly ISystemStartupConfigurator _systemStartupConfigurator;

    public AutoRebootDefiner(
        IAppCloser appCloser,
        ISystemStartupConfigurator systemStartupConfigurator)
    {
        _appCloser = appCloser ?? throw new ArgumentNullException(nameof(appCloser));
        _systemStartupConfigurator = systemStartupConfigurator ?? throw new ArgumentNullException(nameof(systemStartupConfigurator));
    }

    public async Task<bool> ExecuteAutoRebootAsync()
    {
        try
        {
            // Extra command-line switch passed to the resumed installer run.
            var customCommands = new[]
            {
                "/unsigned"
            };

            // ConfigureAwait(true) resumes on the captured context, so CloseApp runs on the same
            // context that started the call.
            var isRunOnceConfigured = await _systemStartupConfigurator
                .ConfigureRunOnceTaskForAutoInstallAsync(
                    DeviceOperationType.NewInstallation,
                    Constants.AutoInstallMode_InstallationStage_StartInstallation,
                    customCommands)
                .ConfigureAwait(true);

            if (isRunOnceConfigured)
            {
                _appCloser.CloseApp(WinExitCodes.ERROR_RESTART_APPLICATION, reboot: true);

                return true;
            }
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while executing automatic reboot.");
        }

        // Returned both when registration reported false and when any step threw.
        return false;
    }
}
