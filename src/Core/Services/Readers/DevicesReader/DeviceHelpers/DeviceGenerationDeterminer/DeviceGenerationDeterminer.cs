using System.Text.RegularExpressions;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;

/// <summary>
/// Tells graphics generations apart by the PCI device id (DEV_xxxx) in the hardware ids of display
/// devices.
/// </summary>
public class DeviceGenerationDeterminer : IDeviceGenerationDeterminer
{
    /// <summary>
    /// First two hex digits of the PCI device ids of DG2 discrete graphics devices.
    /// </summary>
    private const string Dg2DeviceIdPrefix = "56";

    /// <summary>
    /// First two hex digits of the PCI device ids of generation 12 and newer graphics devices.
    /// </summary>
    private static readonly HashSet<string> Gen12OrNewerDeviceIdPrefixes = new(StringComparer.OrdinalIgnoreCase)
    {
        "46", "49", "4C", "4F", "56", "64", "7D", "9A", "A7", "E2"
    };

    private static readonly Regex DeviceIdPattern = new(@"DEV_([0-9A-F]{4})", RegexOptions.IgnoreCase);

    private readonly IDeviceBundleCollector _deviceBundleCollector;

    public DeviceGenerationDeterminer(IDeviceBundleCollector deviceBundleCollector)
    {
        _deviceBundleCollector = deviceBundleCollector;
    }

    public async Task<bool> IsAnyPlatformGen12OrNewerAsync() =>
        GetDisplayDeviceIds(await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller)
            .Any(id => Gen12OrNewerDeviceIdPrefixes.Contains(id[..2]));

    public bool IsAnyPlatformDg2(ICollection<DeviceDataBundle> devices) =>
        GetDisplayDeviceIds(devices).Any(id => id.StartsWith(Dg2DeviceIdPrefix, StringComparison.Ordinal));

    private static IEnumerable<string> GetDisplayDeviceIds(IEnumerable<DeviceDataBundle> devices) =>
        devices.Where(bundle => bundle.Device.DeviceType == DeviceType.Display)
            .SelectMany(bundle => bundle.Device.HardwareIds)
            .Select(hardwareId => DeviceIdPattern.Match(hardwareId))
            .Where(match => match.Success)
            .Select(match => match.Groups[1].Value);
}
