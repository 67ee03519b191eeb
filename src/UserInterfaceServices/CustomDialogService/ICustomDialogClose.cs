/*
 * View models raise this event with closing arguments to ask their dialog to close.
 */
namespace Installer.Services.UserInterfaceServices.CustomDialogService;

public interface ICustomDialogClose
{
    event EventHandler<CustomDialogClosedEventArgs> CloseRequested;
}
