/*
 * Orders a component collection for installation; input and output share one type, so it can take
 * the selector's output directly.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter;

public interface IComponentsToInstallSorter
{
    ICollection<IComponent> Sort(ICollection<IComponent> components);
}
