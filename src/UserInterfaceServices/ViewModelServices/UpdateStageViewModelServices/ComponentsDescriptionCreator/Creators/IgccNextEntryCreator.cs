/*
 * Returns the IgccNext list line only when an IgccNext component is present and selected.
 * Otherwise it returns an empty string, including on a null collection, whose exception is logged.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

public class IgccNextEntryCreator : IComponentEntryCreator
{
    public string GetComponentEntry(ICollection<IDisplayable> displayableComponents)
    {
        try
        {
            // Checks selection, unlike the classic creator, which only checks presence.
            var isIgccNextSelected = displayableComponents
                .Any(c => c is IIgccNextComponent && c.IsSelected);

            if (isIgccNextSelected)
            {
                return $"- {Lang.InventedName_GraphicsCommandCenterNextLabel}";
            }
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while getting component entry of the IGCC Next.");
        }

        return String.Empty;
    }
}
