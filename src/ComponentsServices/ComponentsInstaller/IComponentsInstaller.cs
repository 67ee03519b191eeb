/*
 * Asynchronously installs a collection of components; the returned task carries no value.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller;

public interface IComponentsInstaller
{
    Task InstallAsync(ICollection<IComponent> components);
}
