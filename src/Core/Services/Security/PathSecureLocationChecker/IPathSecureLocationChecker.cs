namespace Installer.Core.Services.Security.PathSecureLocationChecker;

/// <summary>
/// Tells whether the installer may run from a folder.
/// </summary>
public interface IPathSecureLocationChecker
{
    bool IsSafeLocation(string path);
}
