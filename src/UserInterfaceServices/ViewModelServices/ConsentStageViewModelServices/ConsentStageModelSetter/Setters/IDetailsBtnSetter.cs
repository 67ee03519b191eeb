/*
 * Applies the DetailsBtn settings to a consent stage model in place.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;

public interface IDetailsBtnSetter
{
    void Set(ConsentStageModel consentStageModel);
}
