namespace Installer.Core.Services.Security.LoggerSecurityService;

/// <summary>
/// Prepares the log files so that only administrators may change them.
/// </summary>
public interface ILoggerSecurityService
{
    /// <summary>
    /// Deletes the old files first when <paramref name="deleteOld"/>.
    /// </summary>
    void SecureFiles(IEnumerable<string> filePaths, bool deleteOld);
}
