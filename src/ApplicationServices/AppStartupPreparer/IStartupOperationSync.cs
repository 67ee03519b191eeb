namespace Installer.Services.ApplicationServices.AppStartupPreparer;

/// <summary>
/// A synchronous start-up step.
/// </summary>
public interface IStartupOperationSync : IStartupOperation
{
    bool Execute();
}
