namespace Installer.Core.Services.ResourcesManagers.TemporaryFolderManager;

/// <summary>
/// The installer's folder under the user's temporary folder.
/// </summary>
public class TempFolderManager : ITempFolderManager
{
    private const string TempFolderName = "GraphicsDriverInstaller";

    private readonly string _tempFolder = Path.Combine(Path.GetTempPath(), TempFolderName);

    /// <summary>
    /// Deletes the folder with everything in it; throws when that fails.
    /// </summary>
    public void DeleteTempFolder()
    {
        if (Directory.Exists(_tempFolder))
        {
            Directory.Delete(_tempFolder, true);
        }
    }
}
