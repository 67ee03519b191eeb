/*
 * Builds the whole components description string from displayable components, taking the same
 * input as the entry creators.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator;

public interface IComponentsDescriptionCreator
{
    string Create(ICollection<IDisplayable> displayableComponents);
}
