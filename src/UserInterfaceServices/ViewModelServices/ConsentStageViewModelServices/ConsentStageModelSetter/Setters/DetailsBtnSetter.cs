using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;

/// <summary>
/// Shows the details button when there is a detailed text to show.
/// </summary>
public class DetailsBtnSetter : IDetailsBtnSetter
{
    public void Set(ConsentStageModel consentStageModel) =>
        consentStageModel.IsDetailsBtnVisible = !string.IsNullOrWhiteSpace(consentStageModel.ConsentDetailedText);
}
