/*
 * Builds the component list for the custom installation view. It awaits the pre-collector's
 * preloaded components, passes them through each last-minute setter in injection order, and then
 * sorts the result. Any exception along the way is logged and an empty list is returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPreCollector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsSorter;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.LastMinuteSetters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator
{
    public class ComponentsListCreator : IComponentsListCreator
    {
        private readonly IComponentsPreCollector _componentsPreCollector;
        private readonly IComponentsSorter _componentsSorter;
        private readonly IEnumerable<ILastMinuteSetter> _lastMinuteSetters;

        /// <summary>
        /// The dependencies are stored without null checks. A null one fails on first use inside
        /// CreateAsync, and that failure is caught there.
        /// </summary>
        public ComponentsListCreator(IComponentsPreCollector componentsPreCollector, IComponentsSorter componentsSorter, IEnumerable<ILastMinuteSetter> lastMinuteSetters)
        {
            _componentsPreCollector = componentsPreCollector;
            _componentsSorter = componentsSorter;
            _lastMinuteSetters = lastMinuteSetters;
        }

        public async Task<ICollection<IComponent>> CreateAsync()
        {
            try
            {
                var components = await _componentsPreCollector.PreloadedComponents;

                // Each setter receives the previous setter's output; one whose check fails passes
                // the components on.
                foreach (var lastMinuteSetter in _lastMinuteSetters)
                {
                    // The setter's return value replaces the collection. EgSetter returns an empty
                    // list when it catches an error, so that failure empties the list for the
                    // setters after it and for the sorter.
                    components = lastMinuteSetter.Set(components);
                }

                return _componentsSorter.Sort(components);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while creating list of the displayable components.");
            }
            // This line is reached only after a caught exception.
            return new List<IComponent>();
        }
    }
}
