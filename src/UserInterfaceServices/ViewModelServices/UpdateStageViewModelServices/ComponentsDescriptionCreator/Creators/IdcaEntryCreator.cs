/*
 * Returns the list line for the IDCA component when a component of that type is present and
 * selected, otherwise an empty string. A null collection throws inside the try and is logged; it
 * also yields an empty string, which the description builder skips.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;

public class IdcaEntryCreator : IComponentEntryCreator
{
    public string GetComponentEntry(ICollection<IDisplayable> displayableComponents)
    {
        try
        {
            if (displayableComponents == null)
            {
                throw new ArgumentNullException(nameof(displayableComponents));
            }

            // Any stops at the first selected IDCA component, so duplicates still produce a single
            // line.
            var isIdcaSelected = displayableComponents
                .Any(comp => comp is IIdcaComponent && comp.IsSelected);

            if (isIdcaSelected)
            {
                return $"- {Lang.InventedName_IntelComputingImprovementProgram}";
            }
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while getting component entry of IDCA.");
        }

        return string.Empty;
    }
}
