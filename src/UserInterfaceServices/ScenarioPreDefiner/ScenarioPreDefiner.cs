using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;

namespace Installer.Services.UserInterfaceServices.ScenarioPreDefiner;

/// <summary>
/// Predicts the operation from the supported display devices: none present means uninstall; all of
/// them running the installer's own driver version means repair; otherwise a new installation.
/// </summary>
public class ScenarioPreDefiner : IScenarioPreDefiner
{
    private readonly IDeviceBundleCollector _deviceBundleCollector;

    public ScenarioPreDefiner(IDeviceBundleCollector deviceBundleCollector)
    {
        _deviceBundleCollector = deviceBundleCollector;
    }

    public async Task<DeviceOperationType> GetPotentialScenarioAsync()
    {
        var displayBundles = (await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller)
            .Where(bundle => bundle.Device.DeviceType == DeviceType.Display)
            .ToList();

        if (displayBundles.Count == 0)
        {
            return DeviceOperationType.Uninstall;
        }

        // A device without a driver, or whose driver version is unknown, runs another driver.
        return displayBundles.All(bundle => bundle.InfUsedByDevice?.Version is { } usedVersion &&
                                             usedVersion == bundle.MatchingInstallerInf?.Version)
            ? DeviceOperationType.Repair
            : DeviceOperationType.NewInstallation;
    }
}
