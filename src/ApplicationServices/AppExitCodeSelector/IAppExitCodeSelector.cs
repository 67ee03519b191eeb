using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppExitCodeSelector;

/// <summary>
/// Maps the installer's exit code to the one the application returns.
/// </summary>
public interface IAppExitCodeSelector
{
    int GetExitCode(WinExitCodes exitCode, bool reboot);
}
