namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes;

/// <summary>
/// An operation that offers the operations undoing it when it fails.
/// </summary>
public interface IReversibleOperationOnFailure
{
    IList<DriverOperation> GetReverseOperations();
}
