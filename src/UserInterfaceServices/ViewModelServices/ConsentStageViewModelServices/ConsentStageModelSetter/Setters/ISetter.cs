/*
 * Defines one step that mutates a consent stage model; SettingOrder ranks it among the other
 * setters.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;

public interface ISetter
{
    int SettingOrder { get; }

    void Set(ConsentStageModel consentStageModel);
}
