/*
 * Orders the components with a ComponentsComparer built over the same collection, so needed
 * components come before the ones that need them. On any exception it logs and returns an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter
{
    public class ComponentsToInstallSorter : IComponentsToInstallSorter
    {
        public ICollection<IComponent> Sort(ICollection<IComponent> components)
        {
            try
            {
                // OrderBy is a stable sort, so items the comparer treats as equal keep their input
                // order.
                return components.OrderBy(c => c, new ComponentsComparer(components)).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while sorting components before installation.");
            }

            return new List<IComponent>();
        }
    }
}
