using System.Globalization;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.Collectors.LanguageCollector;
using Installer.Core.Utilities.Logging;
using Installer.Models.Multilingualism;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;

/// <summary>
/// Prepares application UI culture at the start-up.
/// </summary>
public class UiCulturePreparer : IStartupOperationSync
{
    private readonly IArgsParserService _argsParserService;
    private readonly ILanguageCollector _languageCollector;

    /// <summary>
    /// Initializes a new <see cref="UiCulturePreparer"/> class.
    /// </summary>
    public UiCulturePreparer(IArgsParserService argsParserService, ILanguageCollector languageCollector)
    {
        _argsParserService = argsParserService;
        _languageCollector = languageCollector;
    }
    
    /// <inheritdoc />
    public bool IgnoreResult => false;

    /// <inheritdoc />
    public int OperationExecutionOrder => 1;

    /// <inheritdoc />
    public bool Execute()
    {
        // Runs second (order 1, after the command line), before the logger is ready, and IgnoreResult is false.
        try
        {
            // The environment culture is the default; an explicit language switch overrides it.
            var culture = _languageCollector.EnvironmentCulture;

            if (_argsParserService.ParsedSwitches.LanguageCode != null)
            {
                // An unknown or malformed language code throws here and ends in the catch block.
                culture = new CultureInfo(_argsParserService.ParsedSwitches.LanguageCode);
            }

            LanguageResources.ChangeUiCulture(culture);
            return true;
        }
        catch (Exception ex)
        {
            // If logging is not ready yet, the exception is rethrown instead of being silently
            // lost.
            if (!Logger.IsLoggerPrepared)
            {
                throw;
            }
            Logger.Exception(ex, "Something went wrong while setting start up UI culture.");
        }
        return false;
    }
}
