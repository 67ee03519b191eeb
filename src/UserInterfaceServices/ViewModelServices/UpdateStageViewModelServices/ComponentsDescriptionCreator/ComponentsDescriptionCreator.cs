/*
 * Builds the multi-line list of what will be installed: a heading, a fixed line for the graphics
 * driver, then one line from each injected entry creator that returns text. The no-extras
 * command-line switch cuts the list after the driver line. On errors it returns an empty string
 * rather than a partial list.
 */
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator.Creators;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator;
using Lang = Installer.Core.Resources.Languages.Lang;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator;

public class ComponentsDescriptionCreator : IComponentsDescriptionCreator
{
    private readonly IEnumerable<IComponentEntryCreator> _componentEntryCreators;
    private readonly IArgsParserService _argsParserService;

    public ComponentsDescriptionCreator(
        IEnumerable<IComponentEntryCreator> componentEntryCreators,
        IComponentsListCreator componentsListCreator,
        IArgsParserService argsParserService)
    {
        _componentEntryCreators = componentEntryCreators;
        _argsParserService = argsParserService;
    }

    public string Create(ICollection<IDisplayable> displayableComponents)
    {
        try
        {
            var result = new System.Text.StringBuilder();

            result.AppendLine(Lang.SetupInfoView_EnumerationHeader);
            result.AppendLine($"- {Lang.InventedName_IntelGraphicsDriverLabel}");

            if (_argsParserService.ParsedSwitches.NoExtras)
            {
                return result.ToString();
            }

            // Creators run in the order the container supplies them, which sets the line order.
            // Empty entries are skipped, so components that are absent or unselected leave no
            // blank lines. Example: if exactly one creator returns text, the result has three
            // lines, each ending with a newline.
            foreach (var currentCreator in _componentEntryCreators)
            {
                var entry = currentCreator.GetComponentEntry(displayableComponents);

                if (!String.IsNullOrEmpty(entry))
                {
                    result.AppendLine(entry);
                }
            }

            return result.ToString();
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while creating components list.");
        }

        return String.Empty;
    }
}
