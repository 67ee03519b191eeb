/*
 * Runs every registered device-operation executor in turn for one operation type and merges their
 * results into a single installer result. Executors run sorted by ExecutionOrder. For each one,
 * the device selector narrows the incoming bundles to that executor's device type, and the
 * executor's results are added to a shared list. A Cancelled per-executor result stops the loop,
 * and the duration of each executor that finishes normally is added to the performance measurer.
 * CancelExecution trips one token that all executors share, and Dispose releases it.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.Executors.ExecutorHelpers;
using Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.Executors;
using Installer.Services.BehaviourExecutor.DeviceBehaviourExecutor.BehaviourDeviceSelector;

namespace Installer.Services.BehaviourExecutor;

public sealed class BehaviourExecutor : IBehaviourExecutor, IDisposable
{
    /// <summary>
    /// One source serves the whole object lifetime, and a cancelled source cannot be reset, so
    /// every later run on this instance receives an already cancelled token.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource = new();
    private readonly IBehaviourDeviceSelector _behaviourDeviceSelector;
    private readonly IEnumerable<IOpsExecutor> _opsExecutors;
    private readonly IFinalResultGetter _finalResultGetter;
    private readonly IInstallationStatusInformer _installationStatusInformer;
    private readonly IPerformanceMeasurer _performanceMeasurer;

    private bool _disposedValue;

    public BehaviourExecutor(IBehaviourDeviceSelector behaviourDeviceSelector,
        IEnumerable<IOpsExecutor> opsExecutors,
        IFinalResultGetter finalResultGetter,
        IInstallationStatusInformer installationStatusInformer,
        IPerformanceMeasurer performanceMeasurer)
    {
        _behaviourDeviceSelector = behaviourDeviceSelector;
        _opsExecutors = opsExecutors;
        _finalResultGetter = finalResultGetter;
        _installationStatusInformer = installationStatusInformer;
        _performanceMeasurer = performanceMeasurer;
    }

    public async Task<IOperationResult> ExecuteBehaviourAsync(ICollection<DeviceDataBundle> deviceDataBundles, DeviceOperationType deviceOperationType)
    {
        // The final result is computed from this list after normal completion, after an early
        // break, or after any exception other than cancellation.
        List<IOperationResult> behavioursResults = new();
        try
        {
            _installationStatusInformer.NotifyObservers(InstallationStatus.InstallingDrivers, Array.Empty<string>());

            Stopwatch watch = new();

            // here executes every driver installation
            foreach (IOpsExecutor executor in _opsExecutors.OrderBy(t => t.ExecutionOrder))
            {
                // Restart at the end of the loop already resets and starts the watch, so this
                // Start only has an effect for the first executor.
                watch.Start();

                ICollection<DeviceDataBundle> properBundles = _behaviourDeviceSelector.GetProperDeviceBundles(deviceDataBundles, executor.DeviceType);
                BehaviourDataBundle? behaviourDataBundle = await executor.ExecuteAsync(deviceOperationType, properBundles, _cancellationTokenSource.Token).ConfigureAwait(false);

                if (behaviourDataBundle is not null)
                {
                    IOperationResult finalResult = _finalResultGetter.GetInstallerProcessResult(behaviourDataBundle.OperationResults);
                    behavioursResults.AddRange(behaviourDataBundle.OperationResults);

                    // Only a Cancelled aggregate ends the loop, and failures let later executors
                    // run. The executor that breaks the loop keeps its results in the list, but
                    // its time is not recorded.
                    if (!CanExecuteNextBehavior(finalResult))
                    {
                        break;
                    }
                }

                watch.Stop();
                _performanceMeasurer.OperationsTimes.Add(new($"\"{executor.DeviceType}\" driver installation", watch.Elapsed));
                watch.Restart();
            }
        }
        catch (OperationCanceledException)
        {
            // Cancellation discards the results gathered so far and returns a general Cancelled
            // result with no reboot.
            Logger.Error("Operation has been canceled.");
            return ResultHelpers.GetGeneralResult(OperationResult.Cancelled, RebootType.None);
        }
        catch (Exception e)
        {
            Logger.Exception(e);
        }
        return _finalResultGetter.GetInstallerProcessResult(behavioursResults);
    }

    private static bool CanExecuteNextBehavior(IOperationResult operationResult)
    {
        return operationResult.OperationResult != OperationResult.Cancelled;
    }

    public void CancelExecution()
    {
        // Executors see this only through the token passed to ExecuteAsync. Calling this after
        // Dispose throws ObjectDisposedException.
        _cancellationTokenSource.Cancel();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        if (!_disposedValue)
        {
            if (disposing)
            {
                _cancellationTokenSource.Dispose();
            }

            _disposedValue = true;
        }
    }
}
