/*
 * Orders components by ascending DisplaySequence. Null entries and non-displayable components go
 * after the displayable ones. Any failure, including a null collection, is logged and produces an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter.Sorters
{
    public class SequenceSorter : ISorter
    {
        /// <summary>
        /// This is the position value this sorter reports among the ISorter implementations.
        /// </summary>
        public int SorterSequence => 1;

        public ICollection<IComponent> Sort(ICollection<IComponent> components)
        {
            try
            {
                // OrderBy is stable, so components with equal DisplaySequence keep their input
                // order. The result is a new list, not the collection that was passed in.
                return components.OrderBy(c => c, new ComponentComparer()).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while sorting components by sequence.");
                return new List<IComponent>();
            }
        }

        private class ComponentComparer : IComparer<IComponent>
        {
            public int Compare(IComponent x, IComponent y)
            {
                if (ReferenceEquals(x, y)) 
                    return 0;
                // A null entry sorts after any non-null one.
                if (ReferenceEquals(null, x)) 
                    return 1;
                if (ReferenceEquals(null, y)) 
                    return -1;
                
                var xDisplayable = x as IDisplayable;
                var yDisplayable = y as IDisplayable;
                if (xDisplayable == null && yDisplayable == null)
                    return 0;
                // A non-displayable component sorts after a displayable one. Two non-displayable
                // components compare equal and so keep their input order.
                if (xDisplayable == null)
                    return 1;
                if (yDisplayable == null)
                    return -1;
                if (xDisplayable.DisplaySequence.Equals(yDisplayable.DisplaySequence))
                    return 0;
                
                // For example, sequences 2 and 5 give -1, so the component with 2 comes first.
                return xDisplayable.DisplaySequence > yDisplayable.DisplaySequence ? 1 : -1;
            }
        }
    }
}
