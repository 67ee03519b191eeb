/*
 * Checks INF parsing and the code that uses its result. InfFileReader turns a file into a
 * DisplayInfFile, a plain InfFile or null. InstallerDriverCollector walks a folder tree through
 * that reader. The definer and the equality comparer are tested on InfFile values built directly.
 * Each test instance owns a temp folder that Dispose deletes, and Write creates any subfolders a
 * relative path needs.
 */
using Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Xunit;

namespace Installer.Tests.CoreFoundation;

public sealed class InfFileReaderTests : IDisposable
{
    /// <summary>
    /// Covers several parsing rules at once. Whole-line and trailing comments are stripped, but a
    /// semicolon inside quotes is not. %token% values come from [Strings], with doubled quotes
    /// unescaped. The version is taken after the comma in DriverVer. Models sections named in
    /// [Manufacturer] match whatever their case. [UnnamedModels] is never named, so its id must not
    /// appear.
    /// </summary>
    private const string DisplayInf = """
        ; a comment line
        [Version]
        Signature = "$WINDOWS NT$"
        Class = Display ; trailing comment
        Provider = %ProviderName%
        DriverVer = 03/15/2024, 31.0.101.5333

        [Manufacturer]
        %Mfg% = Models, NTamd64.10.0...16299, NTamd64.10.0...17134

        [Models]
        "Old; adapter" = Install, pci\ven_8086&dev_0001

        [Models.NTamd64.10.0...16299]
        %Dev1% = Install, PCI\VEN_8086&DEV_1234, PCI\CC_0300
        %Dev2% = Install, "PCI\VEN_8086&DEV_5678" ; quoted id

        [models.ntamd64.10.0...17134]
        %Dev1% = Install, PCI\VEN_8086&DEV_1234

        [UnnamedModels]
        %Dev3% = Install, PCI\VEN_1234&DEV_0000

        [Strings]
        ProviderName = "Sample ""Graphics"" Provider"
        Mfg = "Sample"
        """;

    /// <summary>
    /// xUnit creates a new instance for each test, so every test writes into its own folder.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public void Read_DisplayInf_ReadsVersionSectionAndIdsOfEveryNamedModelsSection()
    {
        var inf = new InfFileReader().Read(Write("display.inf", DisplayInf));

        Assert.IsType<DisplayInfFile>(inf);
        Assert.Equal("Display", inf.Class);
        Assert.Equal("Sample \"Graphics\" Provider", inf.Provider);
        Assert.Equal(new Version(31, 0, 101, 5333), inf.Version);
        // Ids come out upper-cased, unquoted, once each, in first-seen order; DEV_1234 is listed
        // by two sections but appears once. Only the first id after the install section name is
        // kept, so PCI\CC_0300 is absent.
        Assert.Equal(new[] { @"PCI\VEN_8086&DEV_0001", @"PCI\VEN_8086&DEV_1234", @"PCI\VEN_8086&DEV_5678" }, inf.HardwareIds);
    }

    /// <summary>
    /// DriverVer without a comma, DriverVer with an unparsable version, and no DriverVer line at
    /// all each give a null Version. A Net class gives a plain InfFile rather than a
    /// DisplayInfFile.
    /// </summary>
    [Theory]
    [InlineData("DriverVer = 03/15/2024")]
    [InlineData("DriverVer = 03/15/2024,not.a.version")]
    [InlineData("")]
    public void Read_MissingOrMalformedDriverVer_GivesNullVersion(string driverVer)
    {
        var inf = new InfFileReader().Read(Write("net.inf", $"[Version]\nClass=Net\n{driverVer}\n"));

        Assert.IsNotType<DisplayInfFile>(inf);
        Assert.Equal("Net", inf!.Class);
        Assert.Null(inf.Version);
    }

    [Theory]
    [InlineData("[Strings]\nClass=Display\n")]
    [InlineData(null)]
    public void Read_FileWithoutVersionSectionOrMissing_ReturnsNull(string? content)
    {
        // The null case points at a file that was never written, so a missing file must also give
        // null instead of throwing.
        var path = content is null ? Path.Combine(_folder, "missing.inf") : Write("bad.inf", content);

        Assert.Null(new InfFileReader().Read(path));
    }

    [Fact]
    public async Task InstallerDriverCollector_ReadsInfFilesOfTheTree_SkippingUnreadable()
    {
        // Nested folders and the upper-case DISPLAY.INF show that the tree is searched below the
        // top folder and that the extension is matched ignoring case. bad.inf has no [Version]
        // section, so the reader returns null and the collector drops it.
        Write(Path.Combine("gfx", "DISPLAY.INF"), DisplayInf);
        Write(Path.Combine("net", "net.inf"), "[Version]\nClass=Net\n[Manufacturer]\nM=Models\n[Models]\nD=Install,PCI\\VEN_8086&DEV_0002\n");
        Write(Path.Combine("bad", "bad.inf"), "[Strings]\n");
        var collector = new InstallerDriverCollector(new InstallerFolder(_folder), new InfFileReader());

        var infFiles = await collector.InstallerInfFiles;

        // The names are sorted before comparing, so the order in which the collector returns files
        // does not matter.
        Assert.Equal(new[] { "DISPLAY.INF", "net.inf" }, infFiles.Select(inf => Path.GetFileName(inf.InfFilePath)).Order(StringComparer.Ordinal));
    }

    [Theory]
    [InlineData(true, @"PCI\VEN_8086&DEV_1234", true)]
    [InlineData(true, @"PCI\VEN_1234&DEV_8086", false)]
    [InlineData(false, @"PCI\VEN_8086&DEV_1234", false)]
    public void IntelGfxDriverDefiner_NeedsDisplayClassAndTheVendorId(bool display, string hardwareId, bool expected)
    {
        // Detection needs both a DisplayInfFile and a matching vendor part. The second case swaps
        // the vendor and device numbers, so a matching number in the device part does not count.
        var inf = display
            ? new DisplayInfFile("a.inf", null, "Display", null, new[] { hardwareId })
            : new InfFile("a.inf", null, "Net", null, new[] { hardwareId });

        Assert.Equal(expected, new IntelGfxDriverDefiner().IsIntelGfxDriver(inf));
    }

    /// <summary>
    /// Paths are compared after full-path normalisation, which removes ./ segments, and without
    /// regard to case. The hash check makes sure that paths counted equal also hash alike, as sets
    /// and dictionaries require.
    /// </summary>
    [Theory]
    [InlineData("/drivers/a.inf", "/DRIVERS/A.INF", true)]
    [InlineData("/drivers/./a.inf", "/drivers/a.inf", true)]
    [InlineData("/drivers/a.inf", "/drivers/b.inf", false)]
    public void InfFileEqualityComparer_ComparesFullPathsIgnoringCase(string first, string second, bool expected)
    {
        var comparer = new InfFileEqualityComparer();
        var x = new InfFile(first, null, null, null, Array.Empty<string>());
        var y = new InfFile(second, null, null, null, Array.Empty<string>());

        Assert.Equal(expected, comparer.Equals(x, y));
        Assert.Equal(expected, comparer.GetHashCode(x) == comparer.GetHashCode(y));
    }

    private string Write(string relativePath, string content)
    {
        var path = Path.Combine(_folder, relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, content);
        return path;
    }
}
