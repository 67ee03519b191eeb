/*
 * Passes a selection of the Endurance Gaming entry on to the IGCC-next and IDSA components in the
 * same list, ticking each one that is present and not blocked. Deselecting the entry leaves the
 * other components unchanged, because that method only checks its argument. A null argument is
 * only logged, since the ArgumentNullException is caught in the same method that throws it.
 */
using System;
using System.Linq;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors
{
    public class EnduranceGamingSelector : ISelector
    {
        /// <summary>
        /// This value must equal the displayed component's Name, ignoring case, for
        /// ComponentListSelector to route changes here.
        /// </summary>
        public string ComponentName => Lang.InventedName_EnduranceGamingLabel;
        
        public void DeSelectComponents(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo == null)
                    throw new ArgumentNullException(nameof(componentListInfo));
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while deselecting components for Endurance Gaming.");
            }
        }

        public void SelectComponents(ComponentListInfo componentListInfo)
        {
            try
            {
                if (componentListInfo == null)
                    throw new ArgumentNullException(nameof(componentListInfo));

                // Select Arc Control only when it's not locked to selection.
                var igccNextComponent = componentListInfo.AvailableComponents.FirstOrDefault(c => c is IIgccNextComponent);

                // The property pattern also fails on null, so a missing component is skipped. A
                // blocked component keeps whatever state it already has.
                if (igccNextComponent is { IsCheckboxBlocked: false })
                    igccNextComponent.IsSelected = true;
                
                // Select IDSA only when it's not locked to selection.
                var idsaComponent = componentListInfo.AvailableComponents.FirstOrDefault(c => c is IIdsaComponent);

                // This lookup does not depend on the one above, so IDSA is still handled when no
                // IGCC-next component exists.
                if (idsaComponent is { IsCheckboxBlocked: false })
                    idsaComponent.IsSelected = true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while selecting components for Endurance Gaming.");
            }
        }
    }
}
