/*
 * Gives the single log file path under the machine-wide application data folder.
 */
namespace Installer.Core.Services.Locators.LogFileLocator;

/// <summary>
/// The installer logs to one file, %ProgramData%\GraphicsDriverInstaller\Logs\Installer.log.
/// </summary>
public class LogFileLocator : ILogFileLocator
{
    private const string InstallerFolderName = "GraphicsDriverInstaller";
    private const string LogsFolderName = "Logs";
    private const string LogFileName = "Installer.log";

    /// <summary>
    /// A new one-element array is built on every read, so callers get a fresh sequence each time.
    /// </summary>
    public IEnumerable<string> LogFilePaths => new[]
    {
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            InstallerFolderName, LogsFolderName, LogFileName)
    };
}
