/*
 * Turns a collection of displayable components into a single entry string for the components
 * description.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

public interface IComponentEntryCreator
{
    string GetComponentEntry(ICollection<IDisplayable> displayableComponents);
}
