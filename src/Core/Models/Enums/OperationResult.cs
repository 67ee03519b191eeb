namespace Installer.Core.Models.Enums;

/// <summary>
/// Outcome of one operation.
/// </summary>
public enum OperationResult
{
    Success,
    Failure,
    Cancelled
}
