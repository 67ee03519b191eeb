/*
 * Toggles selection for a component list entry, with a separate entry point for when the toggle
 * comes from the entry's text block.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;

public interface IComponentListSelector
{
    void SwitchState(ComponentListInfo componentListInfo);

    void SwitchStateFromTextBlock(ComponentListInfo componentListInfo);
}
