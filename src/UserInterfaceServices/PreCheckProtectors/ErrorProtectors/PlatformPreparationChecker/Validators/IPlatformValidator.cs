/*
 * Asynchronously checks whether the platform is prepared for the given devices; on failure,
 * callers read an error stage view model and an exit code.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.ViewModels.InstallerStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Validators;

public interface IPlatformValidator 
{
    Task<bool> IsPlatformPreparedAsync(ICollection<DeviceDataBundle> devicesData);

    ErrorStageViewModel ViewModelOnFailure { get; }

    WinExitCodes ExitCodeOnError { get; }
}
