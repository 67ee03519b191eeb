using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results;

/// <summary>
/// Result of an operation that is not a driver operation.
/// </summary>
public record GeneralResult(OperationResult OperationResult, RebootType Reboot, string Message) : IOperationResult;
