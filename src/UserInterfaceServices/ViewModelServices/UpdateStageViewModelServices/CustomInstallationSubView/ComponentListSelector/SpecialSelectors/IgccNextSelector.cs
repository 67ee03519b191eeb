/*
 * Handles the checkbox toggle for the IgccNext component in the custom installation list and pulls
 * its dependent components along. Selecting turns on the IDSA and endurance gaming components
 * before the IgccNext one; deselecting turns off only endurance gaming. Components whose checkbox
 * is blocked keep their current state. A null selected component leaves everything unchanged.
 */
using Installer.Core.Utilities.Logging;
using Installer.Models.ServiceModels;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector.SpecialSelectors;

public class IgccNextSelector : ISelector
{
    public string ComponentName => Lang.InventedName_GraphicsCommandCenterNextLabel;

    public void SelectComponents(ComponentListInfo componentListInfo)
    {
        try
        {
            if (componentListInfo == null)
            {
                throw new ArgumentNullException(nameof(componentListInfo));
            }

            // Returning here means no dependent component is touched either.
            if (componentListInfo.SelectedComponent == null)
            {
                return;
            }

            // IGCCNext requires IDSA component and EnduranceGaming component to be selected
            SetIdsa(componentListInfo, true);
            SetEnduranceGaming(componentListInfo, true);

            // Set last, so an exception in a helper leaves the IgccNext checkbox unchanged; the
            // exception is logged, not rethrown.
            componentListInfo.SelectedComponent.IsSelected = true;
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while selecting components for IGCC Next.");
        }
    }

    public void DeSelectComponents(ComponentListInfo componentListInfo)
    {
        try
        {
            if (componentListInfo == null)
            {
                throw new ArgumentNullException(nameof(componentListInfo));
            }

            if (componentListInfo.SelectedComponent == null)
            {
                return;
            }

            // Note: Do not deselect IDSA because customer can select IDSA component separately.
            SetEnduranceGaming(componentListInfo, false);

            componentListInfo.SelectedComponent.IsSelected = false;
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while deselecting components for IGCC Next.");
        }
    }

    /// <summary>
    /// Only the first endurance gaming component in the list is changed; if none exists or its
    /// checkbox is blocked, nothing happens. Example: a blocked, unselected component stays
    /// unselected even when IgccNext is selected.
    /// </summary>
    private static void SetEnduranceGaming(ComponentListInfo componentListInfo, bool targetSelection)
    {
        var enduranceGamingComponent = componentListInfo
            .AvailableComponents
            .FirstOrDefault(c => c is IEnduranceGamingComponent);

        if (enduranceGamingComponent is { IsCheckboxBlocked: false })
        {
            enduranceGamingComponent.IsSelected = targetSelection;
        }
    }

    /// <summary>
    /// Same rule as for endurance gaming: only the first IDSA match changes, and nothing happens
    /// when it is absent or blocked.
    /// </summary>
    private static void SetIdsa(ComponentListInfo componentListInfo, bool targetSelection)
    {
        var idsaComponent = componentListInfo
            .AvailableComponents
            .FirstOrDefault(c => c is IIdsaComponent);

        if (idsaComponent is { IsCheckboxBlocked: false })
        {
            idsaComponent.IsSelected = targetSelection;
        }
    }
}
