using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.BehaviourDeviceSelector;

/// <summary>
/// Picks the device bundles of one device type.
/// </summary>
public interface IBehaviourDeviceSelector
{
    ICollection<DeviceDataBundle> GetProperDeviceBundles(ICollection<DeviceDataBundle> deviceDataBundles, DeviceType deviceType);
}
