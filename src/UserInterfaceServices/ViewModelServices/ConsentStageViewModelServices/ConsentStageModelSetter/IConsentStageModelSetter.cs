/*
 * Sets values on a consent stage model in place; nothing is returned.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter;

public interface IConsentStageModelSetter
{
    void Set(ConsentStageModel consentStageModel);
}
