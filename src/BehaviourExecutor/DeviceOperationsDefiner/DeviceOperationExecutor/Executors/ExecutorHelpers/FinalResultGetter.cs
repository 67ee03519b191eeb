using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Utilities;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.Executors.ExecutorHelpers;

/// <summary>
/// Makes one driver result of many: Failure when any failed, else Cancelled when any was cancelled,
/// else Success; a reboot is required when any result asks for one. A failure keeps the message and
/// the Win32 code of the first failure (the finish stage reads the code). No results at all is a
/// success without reboot: there was nothing to do.
/// </summary>
public class FinalResultGetter : IFinalResultGetter
{
    public IOperationResult GetInstallerProcessResult(IEnumerable<IOperationResult> operationResults)
    {
        var results = operationResults.ToList();
        var reboot = results.Any(r => r.Reboot == RebootType.Required) ? RebootType.Required : RebootType.None;

        var firstFailure = results.FirstOrDefault(r => r.OperationResult == OperationResult.Failure);
        if (firstFailure is not null)
        {
            return ResultHelpers.GetDriverResult(OperationResult.Failure, reboot, (firstFailure as DriverResult)?.WinApiReturnCode,
                firstFailure.Message);
        }

        return results.Any(r => r.OperationResult == OperationResult.Cancelled)
            ? ResultHelpers.GetDriverResult(OperationResult.Cancelled, reboot, null, "The driver operation was cancelled.")
            : ResultHelpers.GetDriverResult(OperationResult.Success, reboot, null, "The driver operation succeeded.");
    }
}
