namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;

/// <summary>
/// Keeps the durations the installation's operations report.
/// </summary>
public class PerformanceMeasurer : IPerformanceMeasurer
{
    public ICollection<OperationTime> OperationsTimes { get; } = new List<OperationTime>();
}
