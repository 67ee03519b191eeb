/*
 * Turns the full component list into the ordered list to install: the selector keeps the eligible
 * components, the sorter orders them, and the count is logged before the list is returned. Any
 * exception along the way is logged and an empty list is returned, so the caller installs nothing
 * instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSelector;
using Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer.ComponentsToInstallSorter;

namespace Installer.Services.ComponentsServices.ComponentsInstaller.Helpers.ComponentsToInstallPreparer
{
    public class ComponentsToInstallPreparer : IComponentsToInstallPreparer
    {
        private readonly IComponentsToInstallSelector _componentsToInstallSelector;
        private readonly IComponentsToInstallSorter _componentsToInstallSorter;
        private readonly IInstallationDetailsLogger _installationDetailsLogger;

        public ComponentsToInstallPreparer(
            IComponentsToInstallSelector componentsToInstallSelector,
            IComponentsToInstallSorter componentsToInstallSorter,
            IInstallationDetailsLogger installationDetailsLogger)
        {
            _componentsToInstallSelector = componentsToInstallSelector;
            _componentsToInstallSorter = componentsToInstallSorter;
            _installationDetailsLogger = installationDetailsLogger;
        }

        public ICollection<IComponent> Prepare(ICollection<IComponent> components)
        {
            try
            {
                ICollection<IComponent> componentsToInstall = _componentsToInstallSelector.Select(components);
                // The sorter is given only the selected components, so dependency depths are
                // computed among those alone.
                ICollection<IComponent> sortedComponentsToInstall = _componentsToInstallSorter.Sort(componentsToInstall);

                LogComponentsCount(sortedComponentsToInstall);

                return sortedComponentsToInstall;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while preparing components to install.");
            }

            return new List<IComponent>();
        }

        private void LogComponentsCount(ICollection<IComponent> components)
        {
            // For a non-empty list, the logged number counts only displayable components, so it
            // can be 0 when every selected component is hidden. For example, 3 selected components
            // of which 1 is displayable log 1.
            if (components.Any())
            {
                _installationDetailsLogger.Log(
                    Lang.ExtrasComponents_FoundExtrasComponentsMessage,
                    components
                        .Count(c => c is IDisplayable));

                return;
            }

            // The empty case writes the same message to both the general log and the installation
            // details.
            Logger.Message(Lang.ExtrasComponents_NoExtrasComponentsFoundMessage);
            _installationDetailsLogger.Log(Lang.ExtrasComponents_NoExtrasComponentsFoundMessage);
        }
    }
}
