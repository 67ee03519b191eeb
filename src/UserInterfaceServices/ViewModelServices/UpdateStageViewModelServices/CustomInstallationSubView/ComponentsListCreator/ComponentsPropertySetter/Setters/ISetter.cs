/*
 * Defines one asynchronous step that sets properties on components; it returns the collection, so
 * steps can be chained with each output feeding the next input.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter.Setters;

public interface ISetter
{
    Task<ICollection<IComponent>> SetAsync(ICollection<IComponent> components);
}
