using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationGroups;

/// <summary>
/// Driver operations that run together, in order.
/// </summary>
public class OperationsGroup
{
    public IList<DriverOperation> Operations { get; } = new List<DriverOperation>();
}
