using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.BehaviourDeviceSelector;

/// <summary>
/// Picks the bundles whose device is of the given type.
/// </summary>
public class BehaviourDeviceSelector : IBehaviourDeviceSelector
{
    public ICollection<DeviceDataBundle> GetProperDeviceBundles(ICollection<DeviceDataBundle> deviceDataBundles, DeviceType deviceType) =>
        deviceDataBundles.Where(bundle => bundle.Device.DeviceType == deviceType).ToList();
}
