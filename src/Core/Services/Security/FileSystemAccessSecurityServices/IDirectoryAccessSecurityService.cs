namespace Installer.Core.Services.Security.FileSystemAccessSecurityServices;

/// <summary>
/// Restricts who may change a folder.
/// </summary>
public interface IDirectoryAccessSecurityService
{
    /// <summary>
    /// Leaves write access to administrators and the system only; returns whether it succeeded.
    /// </summary>
    bool SetSafeRulesForDirectory(string directory);
}
