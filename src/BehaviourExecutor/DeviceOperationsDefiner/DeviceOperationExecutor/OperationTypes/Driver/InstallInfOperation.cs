/*
 * Installs a set of driver INF files one after another and merges their per-file results into one
 * driver operation result. RunAsync checks its state, removes duplicate INF files from the bundles
 * and passes them to InstallInfFilesAsync. That method runs each install on a worker thread,
 * records how long it took and what it returned, rescans hardware and logs the outcome. A timer
 * task runs alongside the loop and takes a full memory dump of the process if the batch is still
 * running when the timeout ends; the loop cancels the timer once it finishes. The reverse
 * operation is a RollbackInfOperation built from the same bundles and group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.MemoryDumpCollector;
using Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.CfgMgr32Api;
using Installer.Core.WindowsApi.DbghelpApi;
using Installer.Core.WindowsApi.NewDevApi;
using Installer.Models.Extensions;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes.Driver
{
    public class InstallInfOperation : InfOperation, IReversibleOperationOnFailure
    {
        /// <summary>
        /// Seconds the whole batch may run before CreateMemoryDumpIfTimeoutAsync collects a dump:
        /// 360 seconds is six minutes.
        /// </summary>
        public const int InfInstallDumpCreationTimeoutInSeconds = 360;

        /// <summary>
        /// These services are resolved from the static container while each instance is being
        /// constructed, so the container must be configured before any InstallInfOperation is
        /// created.
        /// </summary>
        private readonly IInstallationDetailsLogger _installationDetailsLogger = ContainerConfig.Container.Resolve<IInstallationDetailsLogger>();
        private readonly IPerformanceMeasurer _performanceMeasurer = ContainerConfig.Container.Resolve<IPerformanceMeasurer>();
        private readonly IMemoryDumpCollector _memoryDumpCollector = ContainerConfig.Container.Resolve<IMemoryDumpCollector>();

        public InstallInfOperation(ICollection<DriverDataBundle> infOperationsFiles, OperationGroups.OperationsGroup group) : base(
            infOperationsFiles, group)
        {
        }

        public override string OperationUiDescription => Lang.OperationExecutor_InstallInfDescription;

        public override string OperationLoggerDescription => "Installs the driver .inf files.";

        public override async Task<IOperationResult> RunAsync()
        {
            try
            {
                if (InfOperationFiles == null)
                {
                    throw new InvalidOperationException($"{nameof(InfOperationFiles)} are not set.");
                }

                if (RelatedGroup == null)
                {
                    throw new InvalidOperationException($"{nameof(RelatedGroup)} is not set.");
                }

                // Several bundles can carry equal INF files. Distinct with InfFileEqualityComparer
                // keeps the first of each equal group, so each INF is installed once, in the order
                // it first appears.
                var infFilesToInstall = InfOperationFiles
                    .Select(f => f.InfFile)
                    .Distinct(new InfFileEqualityComparer())
                    .ToList();

                var result = await InstallInfFilesAsync(infFilesToInstall).ConfigureAwait(false);
                // Set only after InstallInfFilesAsync returns normally; any exception skips it and
                // is rewrapped below.
                OperationHasBeenExecuted = true;
                return result;
            }
            catch (Exception exc)
            {
                // Every exception is rewrapped as DriverOperationException with the original kept
                // as the inner exception, including the InvalidOperationException guards above.
                throw new DriverOperationException($"Unknown problem with installation of the INF file operation. Reason: {exc.Message}.", exc);
            }
        }

        /// <summary>
        /// Rollback receives the full bundle list, not the deduplicated INF list;
        /// RollbackInfOperation removes duplicates by device itself.
        /// </summary>
        public IList<DriverOperation> GetReverseOperations()
        {
            if (InfOperationFiles == null)
            {
                throw new InvalidOperationException($"{nameof(InfOperationFiles)} are not set.");
            }

            if (RelatedGroup == null)
            {
                throw new InvalidOperationException($"{nameof(RelatedGroup)} is not set.");
            }

            return new List<DriverOperation>
            {
                new RollbackInfOperation(InfOperationFiles, RelatedGroup)
            };
        }

        /// <summary>
        /// When some operation failed, Win32Exception turns the stored error code into the system's
        /// message text. Without a stored code the message says the error is unknown.
        /// </summary>
        private static string CreateSummaryLogMsg(InfOperationsSummary infOperationInfo)
        {
            if (!infOperationInfo.AllOperationsSucceeded)
            {
                if (infOperationInfo.LastErrorCodeOnFatalFailure != null)
                {
                    return $"Something went wrong during driver installation. Details: {new Win32Exception(infOperationInfo.LastErrorCodeOnFatalFailure.Value).Message}.";
                }

                return "Something went wrong during driver installation. Details: Unknown error.";
            }

            return "Installation was successful.";
        }

        private async Task<IOperationResult> InstallInfFilesAsync(ICollection<IInfFile> infFiles)
        {
            // An empty list is rejected before the timer starts, so a dump can never be triggered
            // for an empty batch.
            if (infFiles.Count == 0)
            {
                throw new InvalidOperationException($"Cannot start {nameof(InstallInfFilesAsync)}. No INF files to install.");
            }

            using var tasksCancellationTokenSource = new CancellationTokenSource();
            // Started but not awaited, so it runs at the same time as the loop. It shares this
            // token source, which is disposed only after the task is awaited below.
            var collectMemoryDumpTask = CreateMemoryDumpIfTimeoutAsync(InfInstallDumpCreationTimeoutInSeconds, tasksCancellationTokenSource);

            var infOperationInfo = new InfOperationsSummary(infFiles.Count);
            foreach (var inf in infFiles)
            {
                NotifyAboutInfFilesInstallationProgress(inf);
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                // Task.Run keeps the blocking install off the calling thread, and
                // ConfigureAwait(false) keeps the continuation from being posted back to a UI
                // context.
                DriverResult result = await Task.Run(() => NewDevApi.InstallDriver(inf.InfFilePath)).ConfigureAwait(false);
                stopwatch.Stop();
                // The timing covers only the install call, not the hardware rescan that follows.
                _performanceMeasurer.OperationsTimes.Add(new OperationTime($"Install INF operation(\"{inf.InfFilePath}\")", stopwatch.Elapsed));
                infOperationInfo.OperationsResults.Add((inf, result));

                // Runs after every INF, whether its install succeeded or failed.
                CfgMgr32Api.ScanForHardwareChanges();

                if (result.OperationResult == OperationResult.Failure)
                {
                    // After a failure, if the timeout dump has not happened yet, a full dump is
                    // taken at once and the loop stops. Later INFs stay uninstalled, and this
                    // failure is not logged through ReactOnOperationResultForMultipleInfsInstall.
                    // If the timer has already finished, the loop goes on to log the failure and
                    // continue.
                    if (!collectMemoryDumpTask.IsCompleted)
                    {
                        _memoryDumpCollector.CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE.WithFullMemory);
                        break;
                        // we do not need to wait for memory dump because we are finishing process
                    }
                }

                ReactOnOperationResultForMultipleInfsInstall(inf, result);
            }

            // Cancelling makes the timer's Task.Delay throw, so the await below does not sit out
            // the rest of the 360 seconds.
            tasksCancellationTokenSource.Cancel();    // just to stop waiting for the memory dump timeout

            // The timer task catches its own exceptions, so this await only waits for it to end.
            await collectMemoryDumpTask.ConfigureAwait(false);

            // Let's wait for OS to start all Start=0/1 services and execute PnP device installation
            await Task.Delay(TimeSpan.FromSeconds(2)).ConfigureAwait(false);
            // Skipped when there is no WPF Application; otherwise the main window is shown through
            // the dispatcher.
            Application.Current?.Dispatcher.InvokeIfRequired(App.ShowMainWindowOnPrimaryScreenTopCenter);

            // Summary values that are null fall back to their types' defaults; the error code is
            // passed on still nullable.
            return ResultHelpers.GetDriverResult(
                infOperationInfo.SummaryOperationResult.GetValueOrDefault(),
                infOperationInfo.SummaryRebootType.GetValueOrDefault(),
                infOperationInfo.LastErrorCodeOnFatalFailure,
                CreateSummaryLogMsg(infOperationInfo));
        }

        private async Task CreateMemoryDumpIfTimeoutAsync(int timeoutInSeconds, CancellationTokenSource cancellationTokenSource)
        {
            using CancellationTokenSource waitingCancellationTokenSource =
                 CancellationTokenSource.CreateLinkedTokenSource(cancellationTokenSource.Token);
            try
            {
                // The delay waits on the caller's token; cancelling that token ends the wait with
                // TaskCanceledException, which is caught below.
                await Task.Delay(TimeSpan.FromSeconds(timeoutInSeconds), cancellationTokenSource.Token).ConfigureAwait(false);
                // Covers a cancellation that arrives just as the delay finishes normally.
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                // The dump is taken while the install loop may still be running on another thread.
                Logger.Warning("Installation is taking too much time. Attempting to collect memory dump file.");
                _memoryDumpCollector.CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE.WithFullMemory);
            }
            catch (TaskCanceledException)
            {
                // Operation has been canceled
            }
            catch (Exception exc)
            {
                Logger.Exception(exc, "Something went wrong while creating memory dump file.");
            }
            finally
            {
                waitingCancellationTokenSource.Cancel();
            }
        }

        private void NotifyAboutInfFilesInstallationProgress(IInfFile installedInfFile)
        {
            if (installedInfFile is null)
            {
                // Reached through RunAsync, so this also ends up wrapped in
                // DriverOperationException.
                throw new ArgumentNullException(nameof(installedInfFile));
            }

            // One plain message goes to the program log and one localized message goes to the
            // installation details log.
            Logger.Message($"Installing \"{installedInfFile.InfFilePath}\".");
            _installationDetailsLogger.Log(Lang.DriverInstall_InstallSpecificInfFileMessage, installedInfFile.InfFilePath);
        }

        /// <summary>
        /// Only Success and Failure are logged; any other OperationResult value passes without a
        /// message.
        /// </summary>
        private void ReactOnOperationResultForMultipleInfsInstall(IInfFile infFile, DriverResult result)
        {
            if (result.OperationResult == OperationResult.Success)
            {
                Logger.Message($"Successful installation of \"{infFile.InfFilePath}\".");
                _installationDetailsLogger.Log(Lang.DriverInstall_InstallationResultSuccessMessage, infFile.InfFilePath);
            }
            else if (result.OperationResult == OperationResult.Failure)
            {
                Logger.Error($"Problems with installation of \"{infFile.InfFilePath}\".");
                _installationDetailsLogger.Log(Lang.DriverInstall_InstallationResultFailMessage, infFile.InfFilePath);
            }
        }
    }
}
