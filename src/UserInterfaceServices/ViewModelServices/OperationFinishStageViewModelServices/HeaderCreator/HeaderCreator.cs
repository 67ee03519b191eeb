/*
 * Picks the localized title shown when a device operation finishes, choosing between a success
 * table and a failure table keyed by the operation type. The injected driver-operation definer
 * decides success, so the header follows only the blank graphics driver result, not the optional
 * components. Any failure is logged and turns into the fatal failure header instead of reaching
 * the caller. That covers a null payload, an exception from the definer, and an operation type
 * missing from the chosen table.
 */
using System.ComponentModel;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.HeaderCreator;

public class HeaderCreator : IHeaderCreator
{
    /// <summary>
    /// Failure titles per operation type; restore and new installation share the
    /// installation-failed text. A new DeviceOperationType needs an entry here and in the success
    /// table, or Create falls back to the fatal header.
    /// </summary>
    private static readonly IDictionary<DeviceOperationType, string> FailedOperationHeaderDefinitions =
        new Dictionary<DeviceOperationType, string>
        {
            [DeviceOperationType.UninstallationFinal] = Lang.ExceptionView_UninstallationFailedHeader,
            [DeviceOperationType.UninstallationRestore] = Lang.ExceptionView_InstallationFailedHeader,
            [DeviceOperationType.RepairCurrentDriver] = Lang.ExceptionView_RepairFailedHeader,
            [DeviceOperationType.NewInstallation] = Lang.ExceptionView_InstallationFailedHeader
        };

    /// <summary>
    /// Success titles, keyed by the same four operation types as the failure table.
    /// </summary>
    private static readonly IDictionary<DeviceOperationType, string> SucceedOperationHeaderDefinitions =
        new Dictionary<DeviceOperationType, string>
        {
            [DeviceOperationType.UninstallationFinal] = Lang.OperationCompleteView_UninstallComplete_Header,
            [DeviceOperationType.UninstallationRestore] = Lang.OperationCompleteView_InstallComplete_Header,
            [DeviceOperationType.RepairCurrentDriver] =  Lang.OperationCompleteView_RepairComplete_Header,
            [DeviceOperationType.NewInstallation] =  Lang.OperationCompleteView_InstallComplete_Header
        };

    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public HeaderCreator(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public string Create(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            if (operationFinishPayLoad == null)
            {
                throw new ArgumentNullException(nameof(operationFinishPayLoad));
            }

            // Example: a payload whose blank graphics driver result is Success picks the success
            // table even if an optional component failed.
            var isOperationSucceed = _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad);

            return isOperationSucceed
                ? GetSuccessHeader(operationFinishPayLoad.DeviceOperationType)
                : GetFailHeader(operationFinishPayLoad.DeviceOperationType);
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while creating header on the operation finish.");
        }

        // Reached only from the catch block, since every normal path returns earlier.
        return Lang.ExceptionView_FatalfailureHeader;
    }

    private static string GetSuccessHeader(DeviceOperationType deviceOperationType)
    {
        // ContainsKey before the indexer avoids a KeyNotFoundException; an unmapped type throws
        // InvalidEnumArgumentException instead, which Create catches and logs.
        if (SucceedOperationHeaderDefinitions.ContainsKey(deviceOperationType))
        {
            return SucceedOperationHeaderDefinitions[deviceOperationType];
        }

        var exceptionMessage =
            $"The type of device operation is unimplemented. {nameof(DeviceOperationType)} = {deviceOperationType}";

        throw new InvalidEnumArgumentException(exceptionMessage);
    }

    private static string GetFailHeader(DeviceOperationType deviceOperationType)
    {
        if (FailedOperationHeaderDefinitions.ContainsKey(deviceOperationType))
        {
            return FailedOperationHeaderDefinitions[deviceOperationType];
        }

        var exceptionMessage =
            $"The type of device operation is not implemented. Type = {deviceOperationType}.";

        throw new InvalidEnumArgumentException(exceptionMessage);
    }
}
