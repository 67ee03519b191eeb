using Installer.Core.Models.Results;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationGroups;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes;

/// <summary>
/// One driver operation of a group.
/// </summary>
public abstract class DriverOperation
{
    protected DriverOperation(OperationsGroup group) => RelatedGroup = group;

    public OperationsGroup? RelatedGroup { get; }

    public bool OperationHasBeenExecuted { get; protected set; }

    /// <summary>
    /// What the progress stage shows while the operation runs.
    /// </summary>
    public abstract string OperationUiDescription { get; }

    public abstract string OperationLoggerDescription { get; }

    public abstract Task<IOperationResult> RunAsync();
}
