using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;

namespace Installer.Services.BehaviourExecutor;

/// <summary>
/// Runs a driver operation on devices.
/// </summary>
public interface IBehaviourExecutor
{
    Task<IOperationResult> ExecuteBehaviourAsync(ICollection<DeviceDataBundle> deviceDataBundles, DeviceOperationType deviceOperationType);

    void CancelExecution();
}
