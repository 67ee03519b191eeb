/*
 * Keeps, in their input order, the components that can be installed silently, are selected and
 * report that installation is possible; an exception is logged and yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector
{
    public class ComponentsToInstallSelector : IComponentsToInstallSelector
    {
        public ICollection<IComponent> Select(ICollection<IComponent> components)
        {
            try
            {
                // The conditions short-circuit, so IsInstallationPossible is called only on
                // selected, silently installable components.
                return components
                    .Where(component => component is ISilentInstallable installable &&
                        component.IsSelected && installable.IsInstallationPossible())
                    .ToList();

            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting components to install.");
            }

            return new List<IComponent>();
        }
    }
}
