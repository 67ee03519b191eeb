using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.Locators.MupFileLocator;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.AppExitCodeSelector;

/// <summary>
/// Checks if mup mode is enabled.
/// </summary>
public class MupModeEnableChecker : IMupModeEnableChecker
{
    private readonly IMupFileLocator _mupFileLocator;
    private readonly IArgsParserService _argsParserService;

    /// <summary>
    /// Initializes a new <see cref="MupModeEnableChecker"/> class.
    /// </summary>
    public MupModeEnableChecker(IMupFileLocator mupFileLocator, IArgsParserService argsParserService)
    {
        _mupFileLocator = mupFileLocator;
        _argsParserService = argsParserService;
    }

    /// <summary>
    /// Checks if MUP mode is enabled.
    /// </summary>
    /// <returns>True or False.</returns>
    public bool? IsEnabled()
    {
        try
        {
            // Enabled only when a mup file is found and the create-mup switch is absent.
            return _mupFileLocator.Locate() is not null &&
                   _argsParserService.ParsedSwitches.CreateMupMode is null;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while checking if mup mode is enabled.");
        }

        // Null means the check itself failed; callers compare with true, so null acts as disabled.
        return null;
    }
}
