using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Xunit;

namespace Installer.Tests.CoreWindows;

public class DeviceBundleCollectorTests
{
    private static readonly TestInf DisplayInf = new("display.inf", "Vendor", "Display", "PCI\\VEN_1234&DEV_0001");
    private static readonly TestInf AudioInf = new("audio.inf", "Vendor", "MEDIA", "HDAUDIO\\FUNC_01&VEN_1234&DEV_0002");

    private static readonly Dictionary<string, IInfFile> CurrentInfs = new()
    {
        ["oem1.inf"] = new TestInf("oem1.inf", "Vendor", "Display"),
        ["oem2.inf"] = new TestInf("oem2.inf", "VENDOR", "display"),
        ["oem3.inf"] = new TestInf("oem3.inf", "Vendor", "MEDIA"),
        ["oem4.inf"] = new TestInf("oem4.inf", "Vendor", "Extension"),
        ["oem5.inf"] = new TestInf("oem5.inf", "Other", "Display")
    };

    // Audio first, to check that display devices come first where the list asks for it.
    private static readonly Device SupportedAudio = new("Audio", "A1", DeviceType.Audio,
        new[] { "hdaudio\\func_01&ven_1234&dev_0002&subsys_1", "hdaudio\\func_01&ven_1234&dev_0002" }, "oem3.inf", 0);
    private static readonly Device SupportedDisplay = new("Display", "D1", DeviceType.Display,
        new[] { "PCI\\VEN_1234&DEV_0001&SUBSYS_1", "PCI\\VEN_1234&DEV_0001" }, "oem1.inf", 0);
    private static readonly Device FamilyDriverDisplay = new("Other display", "D2", DeviceType.Display,
        new[] { "PCI\\VEN_1234&DEV_0009" }, "oem2.inf", 0);
    private static readonly Device OtherAudio = new("Other audio", "A2", DeviceType.Audio,
        new[] { "HDAUDIO\\FUNC_01&VEN_5678&DEV_0001" }, "oem4.inf", 0);
    private static readonly Device OtherDisplay = new("Other display", "D3", DeviceType.Display,
        new[] { "PCI\\VEN_5678&DEV_0001" }, "oem5.inf", 0);

    private readonly DeviceBundleCollector _collector = new(
        new TestDevicesReader(SupportedAudio, SupportedDisplay, FamilyDriverDisplay, OtherAudio, OtherDisplay),
        new TestDriverCollector(DisplayInf, AudioInf),
        new TestInfReader());

    [Fact]
    public async Task SupportedDevicesAreMatchedByHardwareIdWithDisplayFirst()
    {
        var bundles = await _collector.DisplayAndOtherDevicesSupportedByInstaller;

        Assert.Equal(new IDevice[] { SupportedDisplay, SupportedAudio }, bundles.Select(b => b.Device));
        Assert.Equal(new DeviceDataBundle(SupportedDisplay, CurrentInfs["oem1.inf"], DisplayInf), bundles.First());
        Assert.Same(AudioInf, bundles.Last().MatchingInstallerInf);
        Assert.Equal(new IDevice[] { SupportedAudio, SupportedDisplay },
            (await _collector.DisplayAndAudioDevicesSupportedByInstaller).Select(b => b.Device));
    }

    [Fact]
    public async Task DevicesWithDriverInUseAreChosenByProviderAndClassOfTheirCurrentInf()
    {
        Assert.Equal(new IDevice[] { SupportedDisplay, FamilyDriverDisplay },
            (await _collector.DisplayDevicesWithDriverInUse).Select(b => b.Device));
        Assert.Equal(new IDevice[] { SupportedAudio },
            (await _collector.AudioDevicesSupportedByInstallerWithDriverInUse).Select(b => b.Device));
    }

    private sealed record TestInf(string InfFilePath, string? Provider, string? Class, params string[] Ids) : IInfFile
    {
        public Version? Version => null;

        public IReadOnlyList<string> HardwareIds => Ids;
    }

    private sealed class TestDevicesReader(params IDevice[] devices) : IDevicesReader
    {
        public ICollection<IDevice> ReadDevices() => devices;
    }

    private sealed class TestDriverCollector(params IInfFile[] infs) : IInstallerDriverCollector
    {
        public AsyncLazy<ICollection<IInfFile>> InstallerInfFiles { get; } = new(() => Task.FromResult<ICollection<IInfFile>>(infs));
    }

    private sealed class TestInfReader : IInfFileReader
    {
        public IInfFile? Read(string infFilePath) => CurrentInfs.GetValueOrDefault(infFilePath);
    }
}
