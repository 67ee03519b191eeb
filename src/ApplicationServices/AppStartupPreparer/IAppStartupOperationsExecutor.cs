namespace Installer.Services.ApplicationServices.AppStartupPreparer;

/// <summary>
/// Runs the start-up operations.
/// </summary>
public interface IAppStartupOperationsExecutor
{
    /// <summary>
    /// False when a step whose result counts failed.
    /// </summary>
    Task<bool> ExecuteOperationsAsync();
}
