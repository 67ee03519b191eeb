/*
 * Reads the present devices and pairs each with the INF file it currently uses and with the first
 * installer INF file that supports it. The four public lists are filtered from that one pairing.
 * Their factories all await _allDevices, and _allDevices awaits the installer's INF files first.
 * So the devices and the installer's INF files are read by the shared lazy values, not once per
 * list.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;
using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector;

/// <summary>
/// Reads the present devices once and matches each against the installer's INF files: a device is
/// supported when one of its hardware or compatible ids is among the hardware ids of an INF file of
/// the device's own class.
/// </summary>
public class DeviceBundleCollector : IDeviceBundleCollector
{
    /// <summary>
    /// Maps a device type to the INF Class value an installer INF file must have to match that
    /// device. The comparison ignores case.
    /// </summary>
    private static readonly Dictionary<DeviceType, string> InfClasses = new()
    {
        [DeviceType.Display] = "Display",
        [DeviceType.Audio] = "MEDIA"
    };

    private readonly IDevicesReader _devicesReader;
    private readonly IInstallerDriverCollector _installerDriverCollector;
    private readonly IInfFileReader _infFileReader;
    /// <summary>
    /// Holds every device bundle and is shared by all four public lists.
    /// </summary>
    private readonly AsyncLazy<ICollection<DeviceDataBundle>> _allDevices;

    public DeviceBundleCollector(IDevicesReader devicesReader, IInstallerDriverCollector installerDriverCollector,
        IInfFileReader infFileReader)
    {
        _devicesReader = devicesReader;
        _installerDriverCollector = installerDriverCollector;
        _infFileReader = infFileReader;
        // Must be assigned before the lists below, because their factories await it.
        _allDevices = new AsyncLazy<ICollection<DeviceDataBundle>>(CollectAllDevicesAsync);

        // Keeps only the bundles that have a matching installer INF and whose device is a display
        // or audio device.
        DisplayAndAudioDevicesSupportedByInstaller = new AsyncLazy<ICollection<DeviceDataBundle>>(async () =>
            (await _allDevices).Where(b => b.MatchingInstallerInf != null &&
                                           b.Device.DeviceType is DeviceType.Display or DeviceType.Audio).ToList());
        // OrderBy sorts false before true, so display devices come first. Because OrderBy is
        // stable, for example audio, display, other becomes display, audio, other.
        DisplayAndOtherDevicesSupportedByInstaller = new AsyncLazy<ICollection<DeviceDataBundle>>(async () =>
            (await _allDevices).Where(b => b.MatchingInstallerInf != null)
            .OrderBy(b => b.Device.DeviceType != DeviceType.Display).ToList());
        // This list does not require a matching installer INF. The family test on the INF in use
        // is the only filter.
        DisplayDevicesWithDriverInUse = new AsyncLazy<ICollection<DeviceDataBundle>>(() =>
            CollectDevicesWithDriverInUseAsync(DeviceType.Display));
        // Audio devices pass the same family test and must also have a matching installer INF.
        AudioDevicesSupportedByInstallerWithDriverInUse = new AsyncLazy<ICollection<DeviceDataBundle>>(async () =>
            (await CollectDevicesWithDriverInUseAsync(DeviceType.Audio)).Where(b => b.MatchingInstallerInf != null).ToList());
    }

    public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller { get; }

    public AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller { get; }

    /// <summary>
    /// Display devices whose current INF file has the Provider and Class of one of the installer's
    /// INF files, whether or not the installer supports their hardware ids.
    /// </summary>
    public AsyncLazy<ICollection<DeviceDataBundle>> DisplayDevicesWithDriverInUse { get; }

    /// <summary>
    /// Audio devices that the installer supports, chosen as in <see cref="DisplayDevicesWithDriverInUse"/>.
    /// </summary>
    public AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse { get; }

    /// <summary>
    /// Builds one bundle per device, in the order the devices are read.
    /// </summary>
    private async Task<ICollection<DeviceDataBundle>> CollectAllDevicesAsync()
    {
        var installerInfs = await _installerDriverCollector.InstallerInfFiles;

        // The INF in use is read only when the device reports a path; otherwise it is null. The
        // matching installer INF is the first one, in collection order, whose Class fits the
        // device type and whose hardware ids contain any of the device's hardware ids, ignoring
        // case.
        return _devicesReader.ReadDevices()
            .Select(device => new DeviceDataBundle(
                device,
                device.InfPath is null ? null : _infFileReader.Read(device.InfPath),
                installerInfs.FirstOrDefault(inf =>
                    string.Equals(inf.Class, InfClasses[device.DeviceType], StringComparison.OrdinalIgnoreCase) &&
                    device.HardwareIds.Any(id => inf.HardwareIds.Contains(id, StringComparer.OrdinalIgnoreCase)))))
            .ToList();
    }

    /// <summary>
    /// Selects devices of the given type whose INF in use is non-null and belongs to the same
    /// family as at least one installer INF file.
    /// </summary>
    private async Task<ICollection<DeviceDataBundle>> CollectDevicesWithDriverInUseAsync(DeviceType deviceType)
    {
        var installerInfs = await _installerDriverCollector.InstallerInfFiles;

        return (await _allDevices)
            .Where(b => b.Device.DeviceType == deviceType && b.InfUsedByDevice is { } usedInf &&
                        installerInfs.Any(inf => IsSameDriverFamily(inf, usedInf)))
            .ToList();
    }

    /// <summary>
    /// Two INF files are of one family when both Provider and Class are equal, ignoring case.
    /// Hardware ids play no part.
    /// </summary>
    private static bool IsSameDriverFamily(IInfFile first, IInfFile second) =>
        string.Equals(first.Provider, second.Provider, StringComparison.OrdinalIgnoreCase) &&
        string.Equals(first.Class, second.Class, StringComparison.OrdinalIgnoreCase);
}
