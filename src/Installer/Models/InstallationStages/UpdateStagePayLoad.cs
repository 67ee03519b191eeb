namespace Installer.Models.InstallationStages;

/// <summary>
/// What the update stage is told about the driver already installed.
/// </summary>
public class UpdateStagePayLoad
{
    public bool IsInstalledDriverCorrupted { get; init; }

    public bool IsTheSameDriverAlreadyInstalled { get; init; }
}
