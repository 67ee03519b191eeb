/*
 * Checks that DeviceGenerationDeterminer decides platform generation from the device part of a
 * display device's PCI hardware id. TestBundleCollector returns the same single-device list from
 * every collector property, so the async check sees exactly the test's device. The DG2 check is
 * given that list directly.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Xunit;

namespace Installer.Tests.CoreWindows;

public class DeviceGenerationDeterminerTests
{
    /// <summary>
    /// Matching ignores case, as the lower-case id shows, and extra parts after the device number
    /// do not stop a match. The audio device is ignored even though its id carries a device number.
    /// </summary>
    [Theory]
    [InlineData("PCI\\VEN_1234&DEV_56B1&SUBSYS_1", DeviceType.Display, true, true)]
    [InlineData("pci\\ven_1234&dev_9a49", DeviceType.Display, true, false)]
    [InlineData("PCI\\VEN_1234&DEV_3E92", DeviceType.Display, false, false)]
    [InlineData("HDAUDIO\\FUNC_01&VEN_1234&DEV_5690", DeviceType.Audio, false, false)]
    public async Task GenerationIsDecidedFromThePciDeviceIdOfDisplayDevices(string hardwareId, DeviceType type,
        bool gen12OrNewer, bool dg2)
    {
        // Each bundle wraps one device with problem code 0 and leaves its other two parts null.
        var devices = new List<DeviceDataBundle>
        {
            new(new Device("Device", "X", type, new[] { hardwareId }, null, 0), null, null)
        };
        var determiner = new DeviceGenerationDeterminer(new TestBundleCollector(devices));

        Assert.Equal(gen12OrNewer, await determiner.IsAnyPlatformGen12OrNewerAsync());
        Assert.Equal(dg2, determiner.IsAnyPlatformDg2(devices));
    }

    private sealed class TestBundleCollector(ICollection<DeviceDataBundle> devices) : IDeviceBundleCollector
    {
        /// <summary>
        /// A new AsyncLazy is built on every access, so no cached result carries between calls.
        /// </summary>
        private AsyncLazy<ICollection<DeviceDataBundle>> Devices => new(() => Task.FromResult(devices));

        public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller => Devices;

        public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller => Devices;

        public AsyncLazy<ICollection<DeviceDataBundle>> DisplayDevicesWithDriverInUse => Devices;

        public AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse => Devices;
    }
}
