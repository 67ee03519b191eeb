namespace Installer.Core.Services.Security.PathSecureLocationChecker;

/// <summary>
/// A location is unsafe inside the Windows folder or the system folders (System32, SysWOW64);
/// everything else, the temporary folder included, is safe. Paths are compared normalised and
/// case-insensitively.
/// </summary>
public class PathSecureLocationChecker : IPathSecureLocationChecker
{
    private readonly List<string> _systemFolders;

    public PathSecureLocationChecker() : this(new[]
    {
        Environment.GetFolderPath(Environment.SpecialFolder.Windows),
        Environment.GetFolderPath(Environment.SpecialFolder.System),
        Environment.GetFolderPath(Environment.SpecialFolder.SystemX86)
    })
    {
    }

    /// <summary>
    /// Checks against the given folders; empty ones (folders the system does not have) are skipped.
    /// </summary>
    protected PathSecureLocationChecker(IEnumerable<string> systemFolders)
    {
        _systemFolders = systemFolders.Where(folder => !string.IsNullOrEmpty(folder)).Select(Normalize).ToList();
    }

    public bool IsSafeLocation(string path)
    {
        var normalizedPath = Normalize(path);

        return !_systemFolders.Any(folder => normalizedPath.StartsWith(folder, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The full path with "." and ".." resolved, ending in one separator, so that a folder does not
    /// match a sibling whose name merely starts with its name.
    /// </summary>
    private static string Normalize(string path) =>
        Path.TrimEndingDirectorySeparator(Path.GetFullPath(path)) + Path.DirectorySeparatorChar;
}
