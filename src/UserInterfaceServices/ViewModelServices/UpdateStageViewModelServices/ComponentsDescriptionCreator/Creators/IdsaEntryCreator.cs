/*
 * Produces the list line for the IDSA component only if such a component is in the collection and
 * marked selected. Every other case, including a null collection or an exception, yields an empty
 * string that the description builder leaves out.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

public class IdsaEntryCreator : IComponentEntryCreator
{
    public string GetComponentEntry(ICollection<IDisplayable> displayableComponents)
    {
        try
        {
            if (displayableComponents == null)
            {
                throw new ArgumentNullException(nameof(displayableComponents));
            }

            // An IDSA component that is present but unselected gives no line.
            var isIdsaSelected = displayableComponents
                .Any(comp => comp is IIdsaComponent && comp.IsSelected);

            if (isIdsaSelected)
            {
                return $"- {Lang.InventedName_DriverSupportAssistantLabel}";
            }
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while getting component entry of IDSA.");
        }

        return string.Empty;
    }
}
