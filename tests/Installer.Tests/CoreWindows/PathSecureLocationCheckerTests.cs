/*
 * Checks PathSecureLocationChecker's rule that a path is unsafe only when it lies inside one of
 * the system folders it is given. The folders sit under a temp root and reach the checker through
 * its constructor.
 */
using Installer.Core.Services.Security.PathSecureLocationChecker;
using Xunit;

namespace Installer.Tests.CoreWindows;

public class PathSecureLocationCheckerTests
{
    private static readonly string Root = Path.Combine(Path.GetTempPath(), "system-root");

    /// <summary>
    /// Comparison ignores case and resolves .. segments, so Windows/../Users counts as outside.
    /// WindowsApps shows that a sibling sharing the folder's name as a prefix is not inside.
    /// </summary>
    [Theory]
    [InlineData("Windows", false)]
    [InlineData("Windows/Temp/app", false)]
    [InlineData("WINDOWS/system32/", false)]
    [InlineData("Windows/../Users/app", true)]
    [InlineData("WindowsApps", true)]
    [InlineData("Users/Downloads/app", true)]
    public void OnlyLocationsInsideTheSystemFoldersAreUnsafe(string relativePath, bool expected)
    {
        // System32 is given with a trailing slash and also lies inside Windows, so folder entries
        // with and without a trailing separator are both exercised.
        var checker = new TestChecker("", Path.Combine(Root, "Windows"), Path.Combine(Root, "Windows", "System32") + "/");

        Assert.Equal(expected, checker.IsSafeLocation(Path.Combine(Root, relativePath)));
    }

    private sealed class TestChecker(params string[] systemFolders) : PathSecureLocationChecker(systemFolders);
}
