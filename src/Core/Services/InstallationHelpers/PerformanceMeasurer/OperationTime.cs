namespace Installer.Core.Services.InstallationHelpers.PerformanceMeasurer;

/// <summary>
/// How long one named operation took.
/// </summary>
public record OperationTime(string OperationName, TimeSpan Elapsed);
