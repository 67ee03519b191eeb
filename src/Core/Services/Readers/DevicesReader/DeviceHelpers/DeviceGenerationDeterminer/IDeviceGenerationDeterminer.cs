using Installer.Core.Models;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;

/// <summary>
/// Tells graphics generations apart by PCI device id.
/// </summary>
public interface IDeviceGenerationDeterminer
{
    /// <summary>
    /// Whether any supported display device is generation 12 or newer.
    /// </summary>
    Task<bool> IsAnyPlatformGen12OrNewerAsync();

    /// <summary>
    /// Whether any of the devices is a discrete DG2 graphics device.
    /// </summary>
    bool IsAnyPlatformDg2(ICollection<DeviceDataBundle> devices);
}
