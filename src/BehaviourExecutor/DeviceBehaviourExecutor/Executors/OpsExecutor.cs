using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationGroups;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes.Driver;

namespace Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.Executors;

/// <summary>
/// Turns the operation type into a group of driver operations over the bundles of one device type
/// and runs them in order. An install-type operation installs the installer's matching INF files;
/// an uninstall rolls the devices back from the INF files they use.
/// </summary>
public abstract class OpsExecutor : IOpsExecutor
{
    public abstract DeviceType DeviceType { get; }

    public abstract int ExecutionOrder { get; }

    /// <summary>
    /// A failed operation (a failed result or a <see cref="DriverOperationException"/>) is followed by
    /// the reverse operations it offers, and no later operation of the group runs. Cancellation is
    /// checked before each operation and surfaces as <see cref="OperationCanceledException"/>.
    /// </summary>
    public async Task<BehaviourDataBundle?> ExecuteAsync(DeviceOperationType deviceOperationType,
        ICollection<DeviceDataBundle> deviceDataBundles, CancellationToken cancellationToken)
    {
        if (deviceDataBundles.Count == 0)
        {
            return null;
        }

        var results = new List<IOperationResult>();
        foreach (var operation in CreateOperationsGroup(deviceOperationType, deviceDataBundles).Operations)
        {
            cancellationToken.ThrowIfCancellationRequested();
            var result = await RunOperationAsync(operation).ConfigureAwait(false);
            results.Add(result);
            if (result.OperationResult != OperationResult.Failure)
            {
                continue;
            }

            if (operation is IReversibleOperationOnFailure reversibleOperation)
            {
                foreach (var reverseOperation in reversibleOperation.GetReverseOperations())
                {
                    results.Add(await RunOperationAsync(reverseOperation).ConfigureAwait(false));
                }
            }

            break;
        }

        return new BehaviourDataBundle(results);
    }

    /// <summary>
    /// Bundles without the INF file the operation needs are left out; with none left the group is
    /// empty.
    /// </summary>
    private static OperationsGroup CreateOperationsGroup(DeviceOperationType deviceOperationType,
        ICollection<DeviceDataBundle> deviceDataBundles)
    {
        var group = new OperationsGroup();
        var isUninstall = deviceOperationType == DeviceOperationType.Uninstall;
        var driverBundles = new List<DriverDataBundle>();
        foreach (var bundle in deviceDataBundles)
        {
            var infFile = isUninstall ? bundle.InfUsedByDevice : bundle.MatchingInstallerInf;
            if (infFile is not null)
            {
                driverBundles.Add(new DriverDataBundle(bundle.Device, infFile));
            }
        }

        if (driverBundles.Count > 0)
        {
            group.Operations.Add(isUninstall
                ? new RollbackInfOperation(driverBundles, group)
                : new InstallInfOperation(driverBundles, group));
        }

        return group;
    }

    private async Task<IOperationResult> RunOperationAsync(DriverOperation operation)
    {
        Logger.Message($"\"{DeviceType}\" devices: {operation.OperationLoggerDescription}");
        try
        {
            var result = await operation.RunAsync().ConfigureAwait(false);
            Logger.Message($"\"{DeviceType}\" devices: {result.Message}");
            return result;
        }
        catch (DriverOperationException ex)
        {
            Logger.Exception(ex, $"\"{DeviceType}\" devices: the operation could not run.");
            return ResultHelpers.GetDriverResult(OperationResult.Failure, RebootType.None, null, ex.Message);
        }
    }
}
