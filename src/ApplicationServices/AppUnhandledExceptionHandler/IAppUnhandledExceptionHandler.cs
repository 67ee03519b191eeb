namespace Installer.Services.ApplicationServices.AppUnhandledExceptionHandler;

/// <summary>
/// Logs the exceptions nothing else handles.
/// </summary>
public interface IAppUnhandledExceptionHandler
{
    void SetupExceptionHandling(App app);
}
