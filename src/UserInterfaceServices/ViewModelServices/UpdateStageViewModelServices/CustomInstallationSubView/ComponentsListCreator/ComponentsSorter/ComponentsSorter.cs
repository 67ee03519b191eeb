/*
 * Runs every injected sorter in ascending SorterSequence, each taking the previous sorter's
 * output, and returns the final collection. An exception is logged and yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter.Sorters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter
{
    public class ComponentsSorter : IComponentsSorter
    {
        private readonly IEnumerable<ISorter> _componentSorters;

        public ComponentsSorter(IEnumerable<ISorter> componentSorters)
        {
            _componentSorters = componentSorters;
        }

        public ICollection<IComponent> Sort(ICollection<IComponent> components)
        {
            try
            {
                // OrderBy is stable, so sorters with equal SorterSequence keep their injection
                // order. Example: a sorter with sequence 1 runs before GroupSorter, whose sequence
                // is 2.
                foreach (var sorter in _componentSorters.OrderBy(t => t.SorterSequence))
                {
                    components = sorter.Sort(components);
                }
                return components;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while sorting displayable components.");
            }
            return new List<IComponent>();
        }
    }
}
