/*
 * Handles selecting and deselecting in a component list for the one component named by
 * ComponentName.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors;

public interface ISelector
{
    string ComponentName { get; }

    void DeSelectComponents(ComponentListInfo componentListInfo);

    void SelectComponents(ComponentListInfo componentListInfo);
}
