namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;

/// <summary>
/// Collects how long the installation's operations took.
/// </summary>
public interface IPerformanceMeasurer
{
    ICollection<OperationTime> OperationsTimes { get; }
}
