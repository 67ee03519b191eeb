/*
 * Passes a deselection of the driver support assistant entry on to the IGCC-next and Endurance
 * Gaming components, unticking each one that is present and not blocked. Selecting the entry
 * changes nothing else, because that method only checks its argument. Together with
 * EnduranceGamingSelector this creates a pairing for unblocked entries: choosing Endurance Gaming
 * ticks IDSA, and dropping IDSA unticks Endurance Gaming.
 */
using System;
using System.Linq;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors
{
    public class IdsaSelector : ISelector
    {
        /// <summary>
        /// Must match the displayed component's Name, ignoring case, or ComponentListSelector never
        /// calls this selector.
        /// </summary>
        public string ComponentName => Lang.InventedName_DriverSupportAssistantLabel;
        
        public void DeSelectComponents(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo == null)
                    throw new ArgumentNullException(nameof(componentListInfo));
                
                // Deselect Arc Control only when it's not locked to selection.
                var igccNextComponent = componentListInfo.AvailableComponents.FirstOrDefault(c => c is IIgccNextComponent);
                // A null match fails the pattern and is skipped. A blocked component keeps its
                // current tick.
                if (igccNextComponent is { IsCheckboxBlocked: false })
                    igccNextComponent.IsSelected = false;

                // Deselect Endurance Gaming only when it's not locked to selection.
                var egComponent = componentListInfo.AvailableComponents.FirstOrDefault(c => c is IEnduranceGamingComponent);
                // This is handled separately from the IGCC-next lookup, so either component can be
                // absent without affecting the other.
                if (egComponent is { IsCheckboxBlocked: false })
                    egComponent.IsSelected = false;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while deselecting IDSA component.");
            }
        }

        public void SelectComponents(ComponentListInfo componentListInfo)
        {
            try
            {
                // The exception is caught just below, so a null argument leads only to a log
                // entry.
                if (componentListInfo == null)
                    throw new ArgumentNullException(nameof(componentListInfo));
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting IDSA component.");
            }
        }
    }
}
