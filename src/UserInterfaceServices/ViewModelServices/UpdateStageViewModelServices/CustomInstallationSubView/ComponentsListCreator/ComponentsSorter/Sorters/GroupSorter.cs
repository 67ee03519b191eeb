using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter.Sorters
{
    public class GroupSorter : ISorter
    {
        /// <summary>
        /// Runs after the display-sequence sort (1), so each group takes the place of its first
        /// member and its members stay together.
        /// </summary>
        public int SorterSequence => 2;

        public ICollection<IComponent> Sort(ICollection<IComponent> components)
        {
            try
            {
                // Groups keep first-appearance order, and each group's header (Name equals
                // GroupName) moves to its front. For example, [B1, A, B, A1] becomes [B, B1, A,
                // A1].
                return components.GroupBy(i => i.GroupName).SelectMany(group => group.OrderByDescending(x => x.Name.Equals(x.GroupName, StringComparison.Ordinal))).ToList();
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while sorting components by group.");
            }
            return new List<IComponent>();
        }
    }
}
