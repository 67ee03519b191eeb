using Installer.Core.Models;

namespace Installer.Core.Services.Collectors.DeviceBundleCollector;

/// <summary>
/// The present devices matched against the installer's INF files; each list is collected once.
/// </summary>
public interface IDeviceBundleCollector
{
    /// <summary>
    /// Display and audio devices that an installer INF file supports.
    /// </summary>
    AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndAudioDevicesSupportedByInstaller { get; }

    /// <summary>
    /// Every device that an installer INF file supports, display devices first.
    /// </summary>
    AsyncLazy<ICollection<DeviceDataBundle>> DisplayAndOtherDevicesSupportedByInstaller { get; }

    /// <summary>
    /// Display devices whose current driver comes from the installer's driver provider.
    /// </summary>
    AsyncLazy<ICollection<DeviceDataBundle>> DisplayDevicesWithDriverInUse { get; }

    /// <summary>
    /// Audio devices whose current driver comes from the installer's driver provider.
    /// </summary>
    AsyncLazy<ICollection<DeviceDataBundle>> AudioDevicesSupportedByInstallerWithDriverInUse { get; }
}
