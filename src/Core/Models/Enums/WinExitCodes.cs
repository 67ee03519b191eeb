namespace Installer.Core.Models.Enums;

/// <summary>
/// Exit codes of the installer; Windows' own numbers where Windows defines the code.
/// </summary>
public enum WinExitCodes
{
    Success = 0,
    Failure = 1,
    UserCancellationIntegratedWebcam = 2,
    VersionBlock = 3,
    DeviceMissing = 1167,
    ERROR_RESTART_APPLICATION = 1467,
    ServiceError = 1601,
    UserCancelled = 1602,
    Fatal = 1603,
    UnsupportedPlatform = 1633,
    Version = 1638,
    SuccessRebootInitiated = 1641,
    SuccessRebootRequired = 3010
}
