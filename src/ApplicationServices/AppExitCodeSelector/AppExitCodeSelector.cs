/*
 * Turns an internal Windows-style exit code into the integer the process returns. When the
 * MUP-mode checker reports true, the code is translated to a MUP exit code, taking into account
 * whether a reboot was started; otherwise the enum value is returned unchanged.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppExitCodeSelector;

/// <summary>
/// Selects application exit code.
/// </summary>
public class AppExitCodeSelector : IAppExitCodeSelector
{
    private readonly IMupModeEnableChecker _mupModeEnableChecker;

    /// <summary>
    /// Initializes a new <see cref="AppExitCodeSelector"/> class.
    /// </summary>
    public AppExitCodeSelector(IMupModeEnableChecker mupModeEnableChecker)
    {
        _mupModeEnableChecker = mupModeEnableChecker ?? 
                                throw new ArgumentNullException(nameof(mupModeEnableChecker));
    }

    /// <inheritdoc />
    public int GetExitCode(WinExitCodes exitCode, bool reboot)
    {
        // IsEnabled returns null when its check fails, and comparing with true sends that case
        // down the plain Windows-code path.
        if (_mupModeEnableChecker.IsEnabled() == true)
        {
            return (int) ParseWinToMupExitCode(exitCode, reboot);
        }
        // The enum's numeric value becomes the exit code directly.
        return (int) exitCode;
    }

    /// <summary>
    /// Parses win to mup exit code.
    /// </summary>
    /// <param name="exitCode"><see cref="WinExitCodes"/>.</param>
    /// <param name="reboot">If true - reboot.</param>
    /// <returns><see cref="MupExitCodes"/>.</returns>
    private static MupExitCodes ParseWinToMupExitCode(WinExitCodes exitCode, bool reboot)
    {
        // A required reboot that is actually being started is reported as initiated:
        // SuccessRebootRequired with reboot true maps to NeedReboot instead of SuccessWithReboot.
        // With reboot false, each code maps through its own case.
        if (reboot && 
            exitCode == WinExitCodes.SuccessRebootRequired)
        {
            exitCode = WinExitCodes.SuccessRebootInitiated;
        }
        
        switch (exitCode)
        {
            case WinExitCodes.Success:
                return MupExitCodes.SuccessWithoutReboot;
            case WinExitCodes.Failure:
                return MupExitCodes.FatalError;
            case WinExitCodes.SuccessRebootRequired:
                return MupExitCodes.SuccessWithReboot;
            case WinExitCodes.UserCancelled: // info: установка отменена
                return MupExitCodes.SuccessWithReboot;
            case WinExitCodes.SuccessRebootInitiated:
                return MupExitCodes.NeedReboot;
            case WinExitCodes.VersionBlock:
                return MupExitCodes.AlreadyInstalled;
            case WinExitCodes.Version:
                return MupExitCodes.SuccessWithoutReboot;
            case WinExitCodes.UserCancellationIntegratedWebcam:
                return MupExitCodes.NotInstalled;
            case WinExitCodes.ServiceError:
                return MupExitCodes.Corrupted;
            case WinExitCodes.DeviceMissing:
                return MupExitCodes.AlreadyInstalled;
            case WinExitCodes.Fatal:
                return MupExitCodes.Uninstalled;
            case WinExitCodes.UnsupportedPlatform:
                return MupExitCodes.Uninstalled;
            // Any enum value without a case is logged and reported as FatalError.
            default:
                Logger.Error($"Problem with parsing win exit code to mup exit code. \"{exitCode}\" is not supported by parser.");
                return MupExitCodes.FatalError;
        }
    }
}
