namespace Installer.Core.Models.Enums;

/// <summary>
/// The driver operation the installer runs. The UI produces the first four; the other names are
/// aliases of them, used by the finish-stage tables.
/// </summary>
public enum DeviceOperationType
{
    Install,
    CleanInstall,
    Repair,
    Uninstall,

    NewInstallation = Install,
    StartOver = CleanInstall,
    UninstallationRestore = CleanInstall,
    Rebar = Repair,
    RepairCurrentDriver = Repair,
    UninstallationFinal = Uninstall
}
