using Installer.Core.Models.Results;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.Executors.ExecutorHelpers;

/// <summary>
/// Makes one result of many.
/// </summary>
public interface IFinalResultGetter
{
    IOperationResult GetInstallerProcessResult(IEnumerable<IOperationResult> operationResults);
}
