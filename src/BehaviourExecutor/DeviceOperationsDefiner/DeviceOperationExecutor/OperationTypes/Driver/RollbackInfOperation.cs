/*
 * Rolls back the drivers of the devices named in a set of driver bundles, one device at a time,
 * and merges the per-device results into one driver result. RunAsync checks its state and collects
 * the distinct devices. RollbackDevicesAsync then runs each rollback on a worker thread, rescans
 * hardware and logs the outcome. Unlike the install path, it has no memory-dump timer and does not
 * stop early, so every device is tried even after a failure.
 * InstallInfOperation.GetReverseOperations creates it from the same bundles and group as the
 * install.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.LoggingServices;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Utilities;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.CfgMgr32Api;
using Installer.Core.WindowsApi.NewDevApi;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationGroups;

namespace Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.OperationTypes.Driver
{
    public class RollbackInfOperation : InfOperation
    {
        /// <summary>
        /// Resolved from the static container when each instance is constructed, so the container
        /// must already be configured.
        /// </summary>
        private readonly IInstallationDetailsLogger _installationDetailsLogger = ContainerConfig.Container.Resolve<IInstallationDetailsLogger>();

        public RollbackInfOperation(
            ICollection<DriverDataBundle> infOperationsFiles,
            OperationsGroup group
            ) :
            base(
                infOperationsFiles,
                group
                )
        {
        }

        public override string OperationUiDescription => Lang.OperationExecutor_RollbackInfDescription;

        public override string OperationLoggerDescription => "Rollback driver .INF files.";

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

                // Distinct relies on the device objects' own equality rather than a supplied
                // comparer. A null device survives it and makes NotifyAboutDeviceProgress throw.
                var devicesToRollback = InfOperationFiles
                    .Select(f => f.Device)
                    .Distinct()
                    .ToList();

                var result = await RollbackDevicesAsync(devicesToRollback).ConfigureAwait(false);
                // Set only after every device has been attempted without an exception.
                OperationHasBeenExecuted = true;
                return result;
            }
            catch (Exception exc)
            {
                // Every exception, including the guards above, is rewrapped with the original kept
                // as the inner exception.
                throw new DriverOperationException($"Unknown problem with rollback of the devices. Reason: {exc.Message}.", exc);
            }
        }

        /// <summary>
        /// When some rollback failed, a stored Win32 error code is turned into its system message;
        /// otherwise the error is reported as unknown.
        /// </summary>
        private static string CreateSummaryLogMsg(DeviceOperationsSummary deviceOperationsSummary)
        {
            if (!deviceOperationsSummary.AllOperationsSucceeded)
            {
                if (deviceOperationsSummary.LastErrorCodeOnFatalFailure != null)
                {
                    return
                        $"Something went wrong during device rollback. Details: {new Win32Exception(deviceOperationsSummary.LastErrorCodeOnFatalFailure.Value).Message}.";
                }

                return "Something went wrong during device rollback. Details: Unknown error.";
            }

            return "Device rollback was successful.";
        }

        /// <summary>
        /// There is no empty-list guard here, unlike InstallInfFilesAsync.
        /// </summary>
        private async Task<IOperationResult> RollbackDevicesAsync(ICollection<IDevice> devices)
        {
            var summaryInfo = new DeviceOperationsSummary(devices.Count);
            foreach (var dev in devices)
            {
                NotifyAboutDeviceProgress(dev);
                // The blocking rollback call runs on a worker thread; ConfigureAwait(false) keeps
                // the continuation off any UI context.
                DriverResult result = await Task.Run(() => NewDevApi.Rollback(dev)).ConfigureAwait(false);
                summaryInfo.OperationsResults.Add((dev, result));

                // Rescans after every device, whether the rollback succeeded or failed.
                CfgMgr32Api.ScanForHardwareChanges();

                // A failure is logged and the loop moves on to the next device.
                ReactOnOperationResultForMultipleDevicesRollback(dev, result);
            }

            // Summary values that are null fall back to their types' defaults; the error code is
            // passed on still nullable.
            return ResultHelpers.GetDriverResult(
                summaryInfo.SummaryOperationResult.GetValueOrDefault(),
                summaryInfo.SummaryRebootType.GetValueOrDefault(),
                summaryInfo.LastErrorCodeOnFatalFailure,
                CreateSummaryLogMsg(summaryInfo));
        }

        private void NotifyAboutDeviceProgress(IDevice device)
        {
            if (device is null)
            {
                throw new ArgumentNullException(nameof(device));
            }

            // A missing display name or instance path is written as the text "NULL" instead of an
            // empty value.
            Logger.Message($"Rolling back \"{device.DisplayName ?? "NULL"}\"." +
                           $"Device instance path = \"{device.DeviceInstancePath ?? "NULL"}\".");
            _installationDetailsLogger.Log(Lang.DriverRollback_RollbackSpecificDeviceMessage, device.DisplayName ?? "NULL",
                device.DeviceInstancePath ?? "NULL");
        }

        private void ReactOnOperationResultForMultipleDevicesRollback(IDevice device, DriverResult result)
        {
            // Only Success and Failure are logged; any other OperationResult value passes without
            // a message.
            if (result.OperationResult == OperationResult.Success)
            {
                Logger.Message($"Successful rollback of device: \"{device.DisplayName ?? "NULL"}\".");
                _installationDetailsLogger.Log(Lang.DriverRollback_RollbackResultSuccessMessage, device.DisplayName ?? "NULL");
            }
            else if (result.OperationResult == OperationResult.Failure)
            {
                Logger.Error($"Problems with rollback of device: \"{device.DisplayName ?? "NULL"}\".");
                _installationDetailsLogger.Log(Lang.DriverRollback_RollbackResultFailMessage, device.DisplayName ?? "NULL");
            }
        }
    }
}
