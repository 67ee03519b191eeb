/*
 * Adds the classic control-center line whenever no IgccNext component is in the collection,
 * regardless of selection. An IgccNext component that is present but unselected suppresses this
 * line without producing its own, so then neither control-center line appears.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

public class IgccClassicEntryCreator : IComponentEntryCreator
{
    private readonly IDeviceBundleCollector _deviceBundleCollector;

    public IgccClassicEntryCreator(IDeviceBundleCollector deviceBundleCollector)
    {
        _deviceBundleCollector = deviceBundleCollector;
    }

    public string GetComponentEntry(ICollection<IDisplayable> displayableComponents)
    {
        try
        {
            // A null collection makes Any throw ArgumentNullException, which is logged and turns
            // into an empty string.
            var hasIgccNextComponent = displayableComponents.Any(c => c is IIgccNextComponent);

            if (!hasIgccNextComponent)
            {
                return $"- {Lang.InventedName_GraphicsCommandCenterClassicLabel}";
            }
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while getting component entry of the IGCC Classic.");
        }

        return String.Empty;
    }
}
