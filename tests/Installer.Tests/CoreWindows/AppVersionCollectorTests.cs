using System.Reflection;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Xunit;

namespace Installer.Tests.CoreWindows;

public class AppVersionCollectorTests
{
    private static readonly Assembly TestAssembly = typeof(AppVersionCollectorTests).Assembly;

    [Fact]
    public void InstallerVersionIsTheFileVersionOfTheInstallerFile()
    {
        var assembly = typeof(object).Assembly;
        var expected = Version.Parse(assembly.GetCustomAttribute<AssemblyFileVersionAttribute>()!.Version);

        Assert.Equal(expected, new AppInstallerVersionCollector().Collect(assembly.Location));
    }

    [Fact]
    public void InstallerVersionIsNullForAFileWithoutVersion()
    {
        var path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.txt");
        File.WriteAllText(path, "no version");
        try
        {
            Assert.Null(new AppInstallerVersionCollector().Collect(path));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData(true, "2.5.1", "2.5.1")]
    [InlineData(true, "2.5.1.7 (beta)", "2.5.1.7")]
    [InlineData(true, "unknown", null)]
    [InlineData(false, "2.5.1", null)]
    public void InstalledVersionIsTheVersionOfTheUninstallEntryNamedAfterTheProduct(bool sameName, string displayVersion,
        string? expected)
    {
        var productName = TestAssembly.GetCustomAttribute<AssemblyProductAttribute>()!.Product;
        var collector = new TestInstalledVersionCollector(
            ("Unrelated product", "9.9"),
            (sameName ? productName.ToUpperInvariant() : "Other product", displayVersion));

        Assert.Equal(expected, collector.Collect(TestAssembly.Location)?.ToString());
    }

    private sealed class TestInstalledVersionCollector(params (string?, string?)[] entries) : AppInstalledVersionCollector
    {
        protected override IEnumerable<(string? DisplayName, string? DisplayVersion)> ReadUninstallEntries() => entries;
    }
}
