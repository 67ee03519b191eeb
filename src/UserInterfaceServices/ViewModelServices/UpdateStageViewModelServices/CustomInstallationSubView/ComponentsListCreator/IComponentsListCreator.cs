/*
 * Asynchronously creates the component list for the custom installation view, taking no input.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator;

public interface IComponentsListCreator
{
    Task<ICollection<IComponent>> CreateAsync();
}
