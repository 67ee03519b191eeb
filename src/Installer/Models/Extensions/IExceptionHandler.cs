namespace Installer.Models.Extensions;

/// <summary>
/// Handles an exception that a fire-and-forget task ended with.
/// </summary>
public interface IExceptionHandler
{
    void HandleException(Exception exception);
}
