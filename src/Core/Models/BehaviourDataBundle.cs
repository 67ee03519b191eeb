using Installer.Core.Models.Results;

namespace Installer.Core.Models;

/// <summary>
/// The results of the driver operations one executor ran.
/// </summary>
public record BehaviourDataBundle(ICollection<IOperationResult> OperationResults);
