/*
 * Handles activation of an entry in the custom installation component list. If the selected
 * component has a non-empty link, the link opens in the browser. Otherwise the component's
 * IsSelected is flipped and the list is passed to the component list selector's SwitchState.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView
{
    public class ComponentLinkOpener : IComponentLinkOpener
    {
        private readonly IComponentListSelector _componentListSelector;
        private readonly IBrowserLinkOpener _browserLinkOpener;

        /// <summary>
        /// The dependencies are checked here and throw to the caller, unlike failures inside
        /// OpenComponentLink, which are logged.
        /// </summary>
        public ComponentLinkOpener(IComponentListSelector componentListSelector, IBrowserLinkOpener browserLinkOpener)
        {
            _componentListSelector = componentListSelector ?? throw new ArgumentNullException(nameof(componentListSelector));
            _browserLinkOpener = browserLinkOpener ?? throw new ArgumentNullException(nameof(browserLinkOpener));
        }

        public void OpenComponentLink(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo == null)
                {
                    // The exception is thrown inside the try, so a null argument is logged and
                    // never reaches the caller.
                    throw new ArgumentNullException(nameof(componentListInfo));
                }

                var selectedComponent = componentListInfo.SelectedComponent;

                if (selectedComponent == null)
                {
                    // With no selected component, a click does nothing.
                    return;
                }

                var componentLink = selectedComponent.Link;
                
                if (!string.IsNullOrEmpty(componentLink))
                {
                    _browserLinkOpener.OpenLinkInBrowser(componentLink);
                }
                else
                {
                    // The flip happens before SwitchState, so the selector sees the new IsSelected
                    // value.
                    selectedComponent.IsSelected = !selectedComponent.IsSelected;
                    _componentListSelector.SwitchState(componentListInfo);
                }
            }
            catch (Exception e)
            {
                // Failures from the browser opener or the selector are also logged and swallowed
                // here.
                Logger.Exception(e, $"Something went wrong while opening component link.");
            }
        }
    }
}
