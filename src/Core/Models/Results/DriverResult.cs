using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results;

/// <summary>
/// Result of a driver operation, with the Win32 error code it ended with on failure.
/// </summary>
public record DriverResult(OperationResult OperationResult, RebootType Reboot, int? WinApiReturnCode, string Message)
    : IOperationResult;
