using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgSupportDefiner;

/// <summary>
/// Supports display devices of generation 12 or newer. The generation comes from the determiner,
/// which judges the installer's supported display devices together, so on a machine with one such
/// device every display device counts as supported.
/// </summary>
public class EgSupportDefiner : IEgSupportDefiner
{
    private readonly IDeviceGenerationDeterminer _deviceGenerationDeterminer;

    public EgSupportDefiner(IDeviceGenerationDeterminer deviceGenerationDeterminer)
    {
        _deviceGenerationDeterminer = deviceGenerationDeterminer;
    }

    public bool IsSupported(IDevice device) =>
        device.DeviceType == DeviceType.Display &&
        _deviceGenerationDeterminer.IsAnyPlatformGen12OrNewerAsync().GetAwaiter().GetResult();
}
