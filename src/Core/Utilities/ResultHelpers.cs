/*
 * Wraps an outcome, a reboot need and a message into result objects; NewDevApi builds every driver
 * result here, passing a null Win32 code when the call succeeded.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;

namespace Installer.Core.Utilities;

/// <summary>
/// Builds operation results.
/// </summary>
public static class ResultHelpers
{
    public static IOperationResult GetGeneralResult(OperationResult operationResult, RebootType reboot, string message = "") =>
        new GeneralResult(operationResult, reboot, message);

    public static DriverResult GetDriverResult(OperationResult operationResult, RebootType reboot, int? winApiReturnCode,
        string message = "") =>
        new(operationResult, reboot, winApiReturnCode, message);
}
