using System.Windows.Threading;

namespace Installer.Models.Extensions;

/// <summary>
/// Extensions of <see cref="Dispatcher"/>.
/// </summary>
public static class DispatcherExtensions
{
    /// <summary>
    /// Runs the action on the dispatcher's thread: at once when already on it, else through Invoke.
    /// </summary>
    public static void InvokeIfRequired(this Dispatcher dispatcher, Action action)
    {
        if (dispatcher.CheckAccess())
        {
            action();
            return;
        }

        dispatcher.Invoke(action);
    }
}
