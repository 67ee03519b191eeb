using Installer.Core.Resources.Languages;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker;
using Installer.Core.Services.SystemHelpers.ProcessorClockChecker;
using Installer.Core.Services.SystemHelpers.TestSigningChecker;
using Installer.Core.WindowsApi.SetupApi;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppStartupPreparer.Helpers;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;

/// <summary>
/// Logs all start-up trip.
/// </summary>
public class StartupInformer : IStartupOperationSync
{
    private readonly IArgsParserService _argsParserService;
    private readonly IInstallerVersionDefiner _installerVersionDefiner;
    private readonly IProcessorClockChecker _processorClockChecker;
    private readonly ITestSigningChecker _testSigningChecker;
    private readonly IMediaPlayerExistenceChecker _mediaPlayerExistenceChecker;

    /// <summary>
    /// Initializes a new <see cref="StartupInformer"/> class.
    /// </summary>
    public StartupInformer(
        IArgsParserService argsParserService,
        IInstallerVersionDefiner installerVersionDefiner,
        IProcessorClockChecker processorClockChecker,
        ITestSigningChecker testSigningChecker,
        IMediaPlayerExistenceChecker mediaPlayerExistenceChecker)
    {
        _argsParserService = argsParserService;
        _installerVersionDefiner = installerVersionDefiner;
        _processorClockChecker = processorClockChecker;
        _testSigningChecker = testSigningChecker;
        _mediaPlayerExistenceChecker = mediaPlayerExistenceChecker;
    }

    /// <inheritdoc />
    public bool IgnoreResult => false;

    public int OperationExecutionOrder => 4;

    /// <inheritdoc />
    public bool Execute()
    {
        // IgnoreResult is false, so an exception here makes this operation report failure rather
        // than being passed over.
        try
        {
            // Runs at order 4, after the UI culture is set at order 1, so the culture logged below
            // is the one chosen from the arguments.
            LoggerHelpers.AddMessageWithLoggingStart();
            LogAppStartUpParameters();
            
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while logging stat-up information.");
        }
        return false;
    }

    /// <summary>
    /// Logs all application parameters.
    /// </summary>
    private void LogAppStartUpParameters()
    {
        // Only the presence of the switch is checked; any non-null value counts as enabled.
        if (_argsParserService.ParsedSwitches.AutoInstallMode != null)
        {
            Logger.Message("Automatic installation is enabled.");
        }

        Logger.Message("Installer version: " + GetAppVersion());
        Logger.Message("Installer executable path: \"" + Environment.ProcessPath + "\"");
        Logger.Message("Installer root directory: \"" + AppContext.BaseDirectory + "\"");
        Logger.Message("Command line arguments: " + GetCommandLineParams());

        Logger.Message($"Language of the user interface: [{Lang.Culture}]");
        Logger.Message("Operating system specification: " + Environment.OSVersion.VersionString);
        Logger.Message($"CPU base clock: {_processorClockChecker.GetProcessorMaxClock()}Mhz");
        Logger.Message("Test Signing: " + GetTestSigningStatus());
        Logger.Message("Windows Media Player status: " + GetMediaPlayerStatus());
        Logger.Message("Non-Interactive mode flag: " + GetNonInteractiveModeFlag());
    }

    /// <summary>
    /// Returns string of all command line parameters.
    /// </summary>
    /// <returns>String of all command line parameters.</returns>
    private string GetCommandLineParams()
    {
        // RawArgs is dereferenced here before the null fallback below, so that fallback only
        // matters if RawArgs could become null between the two reads.
        if (_argsParserService.RawArgs.Count == 0)
        {
            // An empty argument list is logged as the literal "NULL" rather than as an empty
            // string.
            return "NULL";
        }
        
        // Arguments are joined with single spaces and no quoting, so one argument that contains
        // spaces cannot be told apart from several.
        return string.Join(' ', _argsParserService.RawArgs ?? Array.Empty<string>());
    }
    
    /// <summary>
    /// Returns current Windows Media Player state.
    /// </summary>
    /// <returns>Enum that represents current Windows Media Player state.</returns>
    private string GetMediaPlayerStatus()
    {
        if (!_mediaPlayerExistenceChecker.MediaPlayerExists())
        {
            return "Not installed";
        }

        return "Installed";
    }

    /// <summary>
    /// Returns enum that represents the current status of the test signing.
    /// </summary>
    /// <returns>Enum that represents the current status of the test signing.</returns>
    private string GetTestSigningStatus() =>
        _testSigningChecker.IsTestSigningEnabled() switch
        {
            null => "UNKNOWN",
            false => "OFF",
            true => "ON"
        };

    /// <summary>
    /// Returns installer version.
    /// </summary>
    /// <returns>Installer version.</returns>
    private string GetAppVersion() =>
        _installerVersionDefiner.InstallerVersion?.ToString() ?? "NULL";
    
    /// <summary>
    /// Returns non interactive mode flag.
    /// </summary>
    /// <returns>Non interactive mode flag.</returns>
    private string GetNonInteractiveModeFlag() =>
        SetupApi.GetNonInteractiveModeFlag().ToString();
}
