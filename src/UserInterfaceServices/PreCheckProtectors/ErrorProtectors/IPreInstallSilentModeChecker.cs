/*
 * Runs pre-install checks on device bundles without a UI, then exposes a nullable exit code for
 * failure.
 */
using Installer.Core.Models;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;

public interface IPreInstallSilentModeChecker
{
    Task StartCheckingInSilentAsync(ICollection<DeviceDataBundle> devicesToCheck);

    WinExitCodes? ExitCodeOnFailure { get; }
}
