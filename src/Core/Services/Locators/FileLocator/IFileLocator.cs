namespace Installer.Core.Services.Locators.FileLocator;

/// <summary>
/// Finds files by name in a folder tree.
/// </summary>
public interface IFileLocator
{
    /// <summary>
    /// At most <paramref name="maxCount"/> paths of files named <paramref name="fileName"/> under
    /// <paramref name="directory"/>; none when the folder does not exist.
    /// </summary>
    IEnumerable<string> GetFiles(string directory, string fileName, int maxCount);
}
