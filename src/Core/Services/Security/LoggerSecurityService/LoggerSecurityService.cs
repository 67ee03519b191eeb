/*
 * For each log file path, ensures its folder exists, optionally deletes the old file, and then has
 * the folder's access rules replaced through the injected service.
 */
using Installer.Core.Services.Security.FileSystemAccessSecurityServices;

namespace Installer.Core.Services.Security.LoggerSecurityService;

/// <summary>
/// Creates the log folders and leaves write access to them to administrators and the system.
/// </summary>
public class LoggerSecurityService : ILoggerSecurityService
{
    private readonly IDirectoryAccessSecurityService _directoryAccessSecurityService;

    public LoggerSecurityService(IDirectoryAccessSecurityService directoryAccessSecurityService)
    {
        _directoryAccessSecurityService = directoryAccessSecurityService;
    }

    public void SecureFiles(IEnumerable<string> filePaths, bool deleteOld)
    {
        foreach (var filePath in filePaths)
        {
            // The full path gives even a bare file name a folder, so GetDirectoryName does not
            // return null for it.
            var directory = Path.GetDirectoryName(Path.GetFullPath(filePath))!;
            Directory.CreateDirectory(directory);
            if (deleteOld)
            {
                // File.Delete does not throw when the file does not exist, so a first run needs no
                // check.
                File.Delete(filePath);
            }

            _directoryAccessSecurityService.SetSafeRulesForDirectory(directory);
        }
    }
}
