using System.Collections.Generic;
using System.Linq;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter
{
    /// <summary>
    /// Orders the components of a list so that one needed by another, directly or through a chain
    /// of needs, comes before it, with null and non-installable items placed first.
    /// </summary>
    public class ComponentsComparer : IComparer<IComponent>
    {
        private readonly ICollection<IComponent> _components;

        public ComponentsComparer(ICollection<IComponent> components)
        {
            _components = components;
        }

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

            // When neither needs the other, the one with the shorter chain of needs comes first, so
            // equal items compare as 0 and a chain of needs keeps its order.
            return NeedsDepth(instX).CompareTo(NeedsDepth(instY));
        }

        /// <summary>
        /// 0 for a component with no needs; otherwise one more than the deepest component of the
        /// list that it needs.
        /// </summary>
        private int NeedsDepth(ISilentInstallable component) =>
            component.OtherComponentsNeeded
                .Select(type => 1 + _components.OfType<ISilentInstallable>()
                    .Where(c => c.GetType().GetInterfaces().FirstOrDefault() == type)
                    .Select(NeedsDepth).DefaultIfEmpty(0).Max())
                .DefaultIfEmpty(0).Max();
    }
}
