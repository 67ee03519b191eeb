using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;

namespace Installer.Core.Models;

/// <summary>
/// Results of a series of driver operations, one per item, and what they add up to.
/// </summary>
public abstract class OperationsSummary<T>
{
    private readonly int _operationsCount;

    protected OperationsSummary(int operationsCount) => _operationsCount = operationsCount;

    public ICollection<(T Item, DriverResult Result)> OperationsResults { get; } = new List<(T, DriverResult)>();

    /// <summary>
    /// True when every planned operation ran and succeeded.
    /// </summary>
    public bool AllOperationsSucceeded =>
        OperationsResults.Count == _operationsCount &&
        OperationsResults.All(r => r.Result.OperationResult == OperationResult.Success);

    /// <summary>
    /// Failure when any failed, else Cancelled when any was cancelled, else Success; null with no
    /// results.
    /// </summary>
    public OperationResult? SummaryOperationResult =>
        OperationsResults.Count == 0
            ? null
            : OperationsResults.Select(r => r.Result.OperationResult)
                .OrderBy(r => r switch { OperationResult.Failure => 0, OperationResult.Cancelled => 1, _ => 2 })
                .First();

    /// <summary>
    /// Required when any operation asks for a restart; null with no results.
    /// </summary>
    public RebootType? SummaryRebootType =>
        OperationsResults.Count == 0
            ? null
            : OperationsResults.Any(r => r.Result.Reboot == RebootType.Required) ? RebootType.Required : RebootType.None;

    /// <summary>
    /// The error code of the last failed operation.
    /// </summary>
    public int? LastErrorCodeOnFatalFailure =>
        OperationsResults.LastOrDefault(r => r.Result.OperationResult == OperationResult.Failure).Result?.WinApiReturnCode;
}
