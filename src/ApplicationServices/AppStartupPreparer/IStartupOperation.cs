namespace Installer.Services.ApplicationServices.AppStartupPreparer;

/// <summary>
/// One start-up step.
/// </summary>
public interface IStartupOperation
{
    /// <summary>
    /// Steps run in ascending order; equal orders run in registration order.
    /// </summary>
    int OperationExecutionOrder { get; }

    /// <summary>
    /// When true, a failure of this step does not stop the start.
    /// </summary>
    bool IgnoreResult { get; }
}
