namespace Installer.Core.Models.Enums;

/// <summary>
/// The step the installation is in, reported to the progress stage.
/// </summary>
public enum InstallationStatus
{
    InstallingDrivers,
    InstallingAdditionalComponent
}
