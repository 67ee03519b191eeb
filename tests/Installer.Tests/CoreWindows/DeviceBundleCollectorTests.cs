using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Tests.Flow;
using Xunit;

namespace Installer.Tests.CoreWindows;

public class DeviceBundleCollectorTests
{
    /// <summary>
    /// Devices as Windows reports them: hardware ids, then compatible ids, the short PCI or HD audio
    /// id among the latter. The installer's INF files list the short ids; an extension INF file
    /// listing the display id comes first. The second audio device runs a driver of the same
    /// provider, but no INF file of the installer lists it.
    /// </summary>
    [Fact]
    public async Task DevicesMatchTheInstallersInfFileOfTheirOwnClass()
    {
        var extensionInf = new InfFile("extension.inf", new Version(2, 0, 0, 0), "Extension", "Vendor", FlowContainer.DisplayInf.HardwareIds);
        var audio = WithIds(DeviceType.Audio, "A1", @"HDAUDIO\FUNC_01&VEN_1234&DEV_0002&SUBSYS_12340001&REV_1000", @"HDAUDIO\FUNC_01&VEN_1234&DEV_0002");
        var otherAudio = WithIds(DeviceType.Audio, "A2", @"HDAUDIO\FUNC_01&VEN_1234&DEV_0099&SUBSYS_12340001&REV_1000", @"HDAUDIO\FUNC_01&VEN_1234&DEV_0099");
        var display = WithIds(DeviceType.Display, "D1", @"PCI\VEN_1234&DEV_0001&SUBSYS_00011234&REV_01", @"PCI\VEN_1234&DEV_0001&SUBSYS_00011234",
            @"PCI\VEN_1234&DEV_0001&CC_030000", @"PCI\VEN_1234&DEV_0001&REV_01", @"PCI\VEN_1234&DEV_0001", @"PCI\VEN_1234&CC_030000");
        var collector = FlowContainer.Build(builder => builder.RegisterInstance<IInstallerDriverCollector>(
                new FlowContainer.InstallerInfs(extensionInf, FlowContainer.DisplayInf, FlowContainer.AudioInf)),
            audio, otherAudio, display).Resolve<IDeviceBundleCollector>();

        var supported = await collector.DisplayAndOtherDevicesSupportedByInstaller;

        Assert.Equal(new[] { (display, FlowContainer.DisplayInf), (audio, FlowContainer.AudioInf) },
            supported.Select(b => (b.Device, b.MatchingInstallerInf)));
        Assert.Equal(new[] { audio, display }, (await collector.DisplayAndAudioDevicesSupportedByInstaller).Select(b => b.Device));
        Assert.Equal(new[] { audio }, (await collector.AudioDevicesSupportedByInstallerWithDriverInUse).Select(b => b.Device));
    }

    private static IDevice WithIds(DeviceType type, string instancePath, params string[] ids) =>
        ((Device)FlowContainer.Device(type)) with { DeviceInstancePath = instancePath, HardwareIds = ids };
}
