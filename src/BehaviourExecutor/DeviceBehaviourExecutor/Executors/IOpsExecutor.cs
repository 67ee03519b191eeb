using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.Executors;

/// <summary>
/// Runs a driver operation on the devices of one device type.
/// </summary>
public interface IOpsExecutor
{
    DeviceType DeviceType { get; }

    /// <summary>
    /// Executors run in ascending order.
    /// </summary>
    int ExecutionOrder { get; }

    /// <summary>
    /// Null when there was nothing to run.
    /// </summary>
    Task<BehaviourDataBundle?> ExecuteAsync(DeviceOperationType deviceOperationType, ICollection<DeviceDataBundle> deviceDataBundles,
        CancellationToken cancellationToken);
}
