/*
 * Closes every open window of the current WPF application by passing the work through the
 * dispatcher's InvokeIfRequired. With no current application nothing happens, and exceptions are
 * logged.
 */
using System.Windows;
using Installer.Core.Utilities.Logging;
using Installer.Models.Extensions;

namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Closes the user interface windows.
/// </summary>
public class UserInterfaceCloser : IUserInterfaceCloser
{
    /// <inheritdoc />
    public void CloseAllWindows()
    {
        try
        {
            Logger.Message("Closing the user interface window.");
            
            Application.Current?
                .Dispatcher.InvokeIfRequired(() =>
                {
                    // ToList takes a snapshot first, because closing a window removes it from
                    // Application.Windows while that collection is being iterated.
                    GetAppWindows()?.ToList().ForEach(win => win?.Close());
                    return;
                });
        }
        catch (Exception ex)
        {
            Logger.Exception(ex);
        }
    }

    private static IEnumerable<Window> GetAppWindows() =>
        Application.Current?.Windows.OfType<Window>() ?? new List<Window>();
}
