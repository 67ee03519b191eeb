namespace Installer.Services.ApplicationServices.AppCloser;

/// <summary>
/// Closes the application's windows.
/// </summary>
public interface IUserInterfaceCloser
{
    void CloseAllWindows();
}
