/*
 * Defines one warning check that asynchronously tests devices. When the check is broken, it builds
 * a model for display and supplies the exception type and exit code to use when installation
 * cannot continue.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;

public interface IWarningPreInstallProtector
{
    Task<bool> IsProtectionBrokenAsync(ICollection<DeviceDataBundle> devicesToCheck);

    PreProtectionBrokenModel CreateProtectorModel();

    HandledExceptionType ExceptionTypeWhenCannotContinue { get; }

    WinExitCodes ExitCodeWhenError { get; }
}
