namespace Installer.Services.ApplicationServices.AppStartupPreparer;

/// <summary>
/// An asynchronous start-up step.
/// </summary>
public interface IStartupOperationAsync : IStartupOperation
{
    Task<bool> ExecuteAsync();
}
