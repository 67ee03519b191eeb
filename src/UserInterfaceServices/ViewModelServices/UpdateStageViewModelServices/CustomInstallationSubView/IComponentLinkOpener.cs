/*
 * Opens the link of the component that a list entry describes.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView;

public interface IComponentLinkOpener
{
    void OpenComponentLink(ComponentListInfo componentListInfo);
}
