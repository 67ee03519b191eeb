/*
 * Defines one sorting pass over components; SorterSequence gives its place among the other
 * sorters, and its output type matches its input so passes can be chained.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter.Sorters;

public interface ISorter
{
    int SorterSequence { get; }

    ICollection<IComponent> Sort(ICollection<IComponent> components);
}
