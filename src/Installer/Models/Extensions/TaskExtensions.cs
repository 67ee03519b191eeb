using Installer.Core.Utilities.Logging;

namespace Installer.Models.Extensions;

/// <summary>
/// Extensions of <see cref="Task"/>.
/// </summary>
public static class TaskExtensions
{
    /// <summary>
    /// Awaits the task without the caller waiting; an exception it ends with is logged and handed
    /// to the handler.
    /// </summary>
    public static async void FireAndForgetSafeAsync(this Task task, IExceptionHandler? exceptionHandler = null)
    {
        try
        {
            await task.ConfigureAwait(true);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "A background task failed.");
            exceptionHandler?.HandleException(ex);
        }
    }
}
