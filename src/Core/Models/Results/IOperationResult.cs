using Installer.Core.Models.Enums;

namespace Installer.Core.Models.Results;

/// <summary>
/// Outcome of an operation with the restart it needs.
/// </summary>
public interface IOperationResult
{
    OperationResult OperationResult { get; }

    RebootType Reboot { get; }

    /// <summary>
    /// Text for the log.
    /// </summary>
    string Message { get; }
}
