/*
 * Opens the first path the log locator returns by passing it to the app runner on a thread-pool
 * task. If there is no log file, it logs an error and returns a completed task.
 */
using Installer.Core.Services.AppRunner;
using Installer.Core.Services.Locators.LogFileLocator;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.Helpers;

/// <summary>
/// Opens the installer's first log file in the program the system associates with it.
/// </summary>
public class LogFileOpener : ILogFileOpener
{
    private readonly ILogFileLocator _logFileLocator;
    private readonly IAppRunner _appRunner;

    public LogFileOpener(ILogFileLocator logFileLocator, IAppRunner appRunner)
    {
        _logFileLocator = logFileLocator;
        _appRunner = appRunner;
    }

    public Task OpenLogFileAsync()
    {
        // Only the first path is opened; any other paths are ignored.
        var logFilePath = _logFileLocator.LogFilePaths.FirstOrDefault();
        if (logFilePath is null)
        {
            Logger.Error("There is no log file to open.");
            return Task.CompletedTask;
        }

        // Task.Run keeps the launch off the caller's thread, for example the UI thread that runs
        // the open-log command.
        return Task.Run(() => _appRunner.Run(logFilePath));
    }
}
