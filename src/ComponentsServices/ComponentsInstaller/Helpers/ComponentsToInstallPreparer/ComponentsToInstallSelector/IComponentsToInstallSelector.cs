/*
 * Takes a component collection and returns the components chosen for installation, using the same
 * collection type.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector;

public interface IComponentsToInstallSelector
{
    ICollection<IComponent> Select(ICollection<IComponent> components);
}
