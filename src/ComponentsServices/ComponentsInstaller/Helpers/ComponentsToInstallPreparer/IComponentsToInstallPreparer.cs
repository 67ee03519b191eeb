/*
 * Maps a component collection to the one ready for installation, using the same signature as the
 * selector and the sorter.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer;

public interface IComponentsToInstallPreparer
{
    ICollection<IComponent> Prepare(ICollection<IComponent> components);
}
