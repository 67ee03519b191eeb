namespace Installer.Core.Services.Locators.FileLocator;

/// <summary>
/// Finds files by name in a folder and its subfolders.
/// </summary>
public class FileLocator : IFileLocator
{
    public IEnumerable<string> GetFiles(string directory, string fileName, int maxCount) =>
        Directory.Exists(directory)
            ? Directory.EnumerateFiles(directory, fileName, SearchOption.AllDirectories).Take(maxCount)
            : Enumerable.Empty<string>();
}
