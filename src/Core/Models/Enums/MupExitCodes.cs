namespace Installer.Core.Models.Enums;

/// <summary>
/// Exit codes reported when the installer runs from an update package (MUP mode).
/// </summary>
public enum MupExitCodes
{
    SuccessWithoutReboot = 0,
    FatalError = 1,
    SuccessWithReboot = 2,
    AlreadyInstalled = 3,
    NotInstalled = 4,
    Corrupted = 5,
    NeedReboot = 6,
    Uninstalled = 7
}
