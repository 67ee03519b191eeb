/*
 * Prepares the component list for the custom installation view. It awaits the collector's extras,
 * drops displayable components that report they cannot be shown, and sends the rest through the
 * property setter chain. The work is wrapped in the AsyncLazy created in the constructor and is
 * reached through PreloadedComponents. If any step fails, the error is logged and an empty list is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Models;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPropertySetter;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.ComponentsPreCollector
{
    public class ComponentsPreCollector : IComponentsPreCollector
    {
        private readonly IComponentsCollector _componentsCollector;
        private readonly IComponentsPropertySetter _componentsPropertySetter;

        public ComponentsPreCollector(IComponentsCollector componentsCollector, IComponentsPropertySetter componentsPropertySetter)
        {
            _componentsCollector = componentsCollector;
            _componentsPropertySetter = componentsPropertySetter;
            // Both dependencies are assigned before this line, because CollectAsync reads them
            // once the lazy value is started.
            PreloadedComponents = new AsyncLazy<ICollection<IComponent>>(CollectAsync);
        }

        public AsyncLazy<ICollection<IComponent>> PreloadedComponents { get; }

        private async Task<ICollection<IComponent>> CollectAsync()
        {
            try
            {
                var components = await _componentsCollector.AvailableExtras;

                ICollection<IComponent> displayableComponents = new List<IComponent>();
                // Components that are not IDisplayable are always kept. Only displayable ones are
                // filtered by CanDisplayOnUi, so a displayable item that returns false is the only
                // kind dropped.
                foreach (var component in components)
                    if (component is IDisplayable displayable)
                    {
                        if (displayable.CanDisplayOnUi())
                            displayableComponents.Add(component);
                    }
                    else
                        displayableComponents.Add(component);

                // The caller gets the collection produced by the setter chain, not the filtered
                // list built above.
                return await _componentsPropertySetter.SetAsync(displayableComponents).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while collecting displayable components.");
            }

            // Reached only after an exception, so callers get an empty list instead of a partly
            // processed one.
            return new List<IComponent>();
        }
    }
}
