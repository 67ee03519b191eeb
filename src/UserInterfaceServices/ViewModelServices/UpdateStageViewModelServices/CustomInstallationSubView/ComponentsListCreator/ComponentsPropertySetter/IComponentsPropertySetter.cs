/*
 * Asynchronously sets properties on a component collection and returns a collection, matching the
 * signature of each individual setter.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter;

public interface IComponentsPropertySetter
{
    Task<ICollection<IComponent>> SetAsync(ICollection<IComponent> components);
}
