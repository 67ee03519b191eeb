/*
 * Routes a change on one component in the list to the ISelector whose ComponentName matches that
 * component's name, so that related components can be selected or deselected along with it.
 * SwitchState reads IsSelected as the new state, while SwitchStateFromTextBlock reads it as the
 * state being left and applies the opposite action. A component with no matching selector causes
 * no further changes. Any exception is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector
{
    public class ComponentListSelector : IComponentListSelector
    {
        /// <summary>
        /// Only the first selector whose ComponentName matches is ever used for a component, so two
        /// selectors that share a name cannot both run.
        /// </summary>
        private readonly IEnumerable<ISelector> _selectors;

        public ComponentListSelector(IEnumerable<ISelector> selectors)
        {
            _selectors = selectors;
        }

        public void SwitchState(ComponentListInfo componentListInfo)
        {
            try
            {
                // A null info object or a null selected component ends the call quietly and
                // nothing is logged.
                if (componentListInfo?.SelectedComponent == null)
                    return;
                
                var selector = GetSelector(componentListInfo.SelectedComponent);

                if (selector != null)
                {
                    // IsSelected already holds the new checkbox value here, so true runs the
                    // select cascade and false runs the deselect cascade.
                    if (componentListInfo.SelectedComponent.IsSelected)
                        selector.SelectComponents(componentListInfo);
                    else
                        selector.DeSelectComponents(componentListInfo);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while switching state of the components.");
            }
        }

        public void SwitchStateFromTextBlock(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo?.SelectedComponent == null)
                    return;
                
                var selector = GetSelector(componentListInfo.SelectedComponent);
                
                if (selector != null)
                {
                    // The branches are the reverse of SwitchState because IsSelected is read as
                    // the state before the label was clicked. For example, true means the user is
                    // turning the item off, so DeSelectComponents runs.
                    if (componentListInfo.SelectedComponent.IsSelected)
                        selector.DeSelectComponents(componentListInfo);
                    else
                        selector.SelectComponents(componentListInfo);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while switching state of the components from TextBlock.");
            }
        }
        
        private ISelector GetSelector(IDisplayable selectedComponent)
        {
            // The name match ignores case. When nothing matches, or the sequence is empty, this
            // returns null and both callers skip the cascade.
            return _selectors.FirstOrDefault(n =>
                n.ComponentName.Equals(selectedComponent.Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
