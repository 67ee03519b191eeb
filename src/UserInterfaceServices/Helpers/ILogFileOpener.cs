/*
 * Asynchronously opens the log file; it takes no input and returns no value.
 */
namespace Installer.Services.UserInterfaceServices.Helpers;

public interface ILogFileOpener
{
    Task OpenLogFileAsync();
}
