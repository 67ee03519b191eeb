/*
 * Toggles checkboxes for component list entries, with a text block variant; the Obsolete attribute
 * with true makes any reference to this interface a compile error.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView;

[Obsolete("This class should not be used anymore!",true)]
public interface IComponentListCheckboxSelector
{
    void SwitchCheckBoxStateFromTextBlock(ComponentListInfo componentListInfo);

    void SwitchCheckBoxState(ComponentListInfo componentListInfo);
}
