/*
 * Sorts the component list for the custom installation view, sharing its signature with the
 * individual sorters.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter;

public interface IComponentsSorter
{
    ICollection<IComponent> Sort(ICollection<IComponent> components);
}
