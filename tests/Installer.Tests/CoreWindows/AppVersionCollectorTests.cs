/*
 * Checks the two version sources the installer compares. One is the version attribute of the
 * installer file. The other is the installed version, taken from the uninstall entry whose name
 * matches the assembly's product name. TestInstalledVersionCollector overrides
 * ReadUninstallEntries to supply entries from memory. The last test puts that collector into the
 * program's container to see how the install-type definer compares the two versions.
 */
using System.Reflection;
using Autofac;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstallerVersionCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;
using Xunit;

namespace Installer.Tests.CoreWindows;

public class AppVersionCollectorTests
{
    private static readonly Assembly TestAssembly = typeof(AppVersionCollectorTests).Assembly;

    [Fact]
    public void InstallerVersionIsTheFileVersionOfTheInstallerFile()
    {
        // The core library's assembly serves as a file whose file version attribute is known in
        // advance.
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
            // A file with no version resource gives null instead of throwing.
            Assert.Null(new AppInstallerVersionCollector().Collect(path));
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Theory]
    [InlineData(true, "2.5.1", "2.5.1.0")]
    [InlineData(true, "2.5.1.7 (beta)", "2.5.1.7")]
    [InlineData(true, "unknown", null)]
    [InlineData(false, "2.5.1", null)]
    public void InstalledVersionIsTheVersionOfTheUninstallEntryNamedAfterTheProduct(bool sameName, string displayVersion,
        string? expected)
    {
        var productName = TestAssembly.GetCustomAttribute<AssemblyProductAttribute>()!.Product;
        // The unrelated entry comes first, so the collector has to pick by name rather than by
        // position.
        var collector = new TestInstalledVersionCollector(
            ("Unrelated product", "9.9"),
            (sameName ? productName.ToUpperInvariant() : "Other product", displayVersion));

        Assert.Equal(expected, collector.Collect(TestAssembly.Location)?.ToString());
    }

    /// <summary>
    /// Uninstall entries often give three parts where the installer file gives four.
    /// </summary>
    [Fact]
    public void InstalledVersionWithoutItsLastPartEqualsTheInstallersVersion()
    {
        var productName = TestAssembly.GetCustomAttribute<AssemblyProductAttribute>()!.Product;
        var installerVersion = new AppInstallerVersionCollector().Collect(TestAssembly.Location)!;
        // ToString(3) drops the installer version's last part. The collector registered here is
        // the one the resolved definer uses.
        var definer = ContainerConfig.Configure(builder => builder.RegisterInstance<IAppInstalledVersionCollector>(
                new TestInstalledVersionCollector((productName, installerVersion.ToString(3)))))
            .Resolve<IComponentInstallTypeDefiner>();

        // Padding the three-part version makes it equal to the installer's, so the definer reports
        // equal and not an update.
        Assert.Equal((true, false), (definer.IsEqual(TestAssembly.Location), definer.IsUpdate(TestAssembly.Location)));
    }

    private sealed class TestInstalledVersionCollector(params (string?, string?)[] entries) : AppInstalledVersionCollector
    {
        /// <summary>
        /// Entries are returned exactly as given, so the base class reads them in place of the real
        /// uninstall entries.
        /// </summary>
        protected override IEnumerable<(string? DisplayName, string? DisplayVersion)> ReadUninstallEntries() => entries;
    }
}
