namespace Installer.Core.Services.ResourcesManagers.TemporaryFolderManager;

/// <summary>
/// The installer's own temporary folder.
/// </summary>
public interface ITempFolderManager
{
    void DeleteTempFolder();
}
