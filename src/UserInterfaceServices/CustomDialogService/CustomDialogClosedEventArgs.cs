namespace Installer.Services.UserInterfaceServices.CustomDialogService;

/// <summary>
/// A dialog's view model asks to close it with a result.
/// </summary>
public class CustomDialogClosedEventArgs : EventArgs
{
    public CustomDialogClosedEventArgs(bool? dialogResult) => DialogResult = dialogResult;

    public bool? DialogResult { get; }
}
