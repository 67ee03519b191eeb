namespace Installer.Core.Services.ResourcesManagers.TemporaryFolderManager;

/// <summary>
/// The installer's own temporary folder.
/// </summary>
public interface ITempFolderManager
{
    /// <summary>
    /// The folder, created on first use.
    /// </summary>
    string TempFolder { get; }

    void DeleteTempFolder();
}
