using System.Collections.Generic;
using System.Linq;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter
{
    /// <summary>
    /// Orders components so that one needed by another comes before it, with null and
    /// non-installable items placed first.
    /// </summary>
    public class ComponentsComparer : IComparer<IComponent>
    {
        public int Compare(IComponent? x, IComponent? y)
        {
            if (x is null && y is null)
                return 0;
            if (x is null)
                return -1;
            if (y is null)
                return 1;

            var instX = x as ISilentInstallable;
            var instY = y as ISilentInstallable;

            if (instX is null && instY is null)
                return 0;
            if (instX is null)
                return -1;
            if (instY is null)
                return 1;

            // Dependencies are matched by the first interface of the runtime type, the same rule
            // ComponentsInstaller uses.
            if (instY.OtherComponentsNeeded.Any(c => c == instX.GetType().GetInterfaces().FirstOrDefault()))
                return -1;

            if (instX.OtherComponentsNeeded.Any(c => c == instY.GetType().GetInterfaces().FirstOrDefault()))
                return 1;

            // When neither needs the other, a component with no needs comes first; otherwise x
            // sorts after y.
            if (!instX.OtherComponentsNeeded.Any())
                return -1;

            return 1;
        }
    }
}
