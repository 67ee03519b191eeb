using Installer.Models.Enums;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;

namespace Installer.Models.InstallationStages;

/// <summary>
/// The consent to ask for and the stage to display after the user's choice.
/// </summary>
public class ConsentStagePayLoad
{
    /// <summary>
    /// Asked just before the installation: the progress stage runs after the choice.
    /// </summary>
    public ConsentStagePayLoad(ConsentType consentType, bool isRegKeyFixed, ProgressBarViewModel progressBarViewModel)
    {
        ConsentType = consentType;
        NextStage = progressBarViewModel;
    }

    /// <summary>
    /// Asked after the terms: the update stage comes after the choice.
    /// </summary>
    public ConsentStagePayLoad(ConsentType consentType, bool isUninstallation, UpdateStageViewModel updateStageViewModel)
    {
        ConsentType = consentType;
        NextStage = updateStageViewModel;
    }

    public ConsentType ConsentType { get; }

    public BaseViewModel NextStage { get; }
}
