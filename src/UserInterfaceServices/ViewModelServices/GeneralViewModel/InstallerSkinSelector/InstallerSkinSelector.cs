using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;
using Installer.Models.ServiceModels;
using Installer.Resources;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.InstallerSkinSelector;

/// <summary>
/// The discrete graphics skin when the generation determiner finds a discrete graphics device among
/// the supported display devices, else the base skin.
/// </summary>
public class InstallerSkinSelector : IInstallerSkinSelector
{
    private readonly IDeviceBundleCollector _deviceBundleCollector;
    private readonly IDeviceGenerationDeterminer _deviceGenerationDeterminer;

    public InstallerSkinSelector(IDeviceBundleCollector deviceBundleCollector, IDeviceGenerationDeterminer deviceGenerationDeterminer)
    {
        _deviceBundleCollector = deviceBundleCollector;
        _deviceGenerationDeterminer = deviceGenerationDeterminer;
    }

    public async Task<InstallerSkinModel> SelectAsync() =>
        _deviceGenerationDeterminer.IsAnyPlatformDg2(await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller)
            ? InstallerSkinRepository.ArcSkin
            : InstallerSkinRepository.BaseSkin;
}
