/*
 * Marks group members as sub-components without reordering the list. A component is the main one
 * of its group when its GroupName equals its own Name. Every other member of a group whose main
 * component is in the list gets IsSubComponent set. The flag is only ever set to true here, never
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter.Sorters
{
    public class SubComponentSorter : ISorter
    {
        public int SorterSequence => 3;

        public ICollection<IComponent> Sort(ICollection<IComponent> components)
        {
            try
            {
                if (components == null)
                    throw new ArgumentNullException(nameof(components));
                
                // For example, "Tools" with GroupName "Tools" and "Helper" with GroupName "Tools"
                // leads to Helper being flagged. If no component named "Tools" is in the list,
                // neither is flagged. All comparisons are ordinal, so case matters.
                foreach (var component in components)
                    if (ExistsMainComponentOfGroup(components, component) &&
                        IsMainComponent(component)
                        .Equals(false))
                        component.IsSubComponent = true;

                return components;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while sorting components by sub-component.");
                // A null collection, or a null GroupName reached during the scan, ends here. The
                // error is logged and an empty list is returned.
                return new List<IComponent>();
            }
        }

        private static bool ExistsMainComponentOfGroup(IEnumerable<IComponent> components, IComponent component)
        {
            return components.FirstOrDefault(com => 
                com.GroupName.Equals(component.GroupName, StringComparison.Ordinal)
                && com.GroupName.Equals(com.Name, StringComparison.Ordinal)) != null;
        }

        private static bool IsMainComponent(IComponent component)
        {
            return component.GroupName.Equals(component.Name, StringComparison.Ordinal);
        }
    }
}
