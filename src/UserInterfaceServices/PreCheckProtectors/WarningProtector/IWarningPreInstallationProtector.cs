/*
 * Asynchronously returns, for the devices about to be installed, the warning protectors whose
 * protection is broken.
 */
using Installer.Core.Models;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector.Protectors;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.WarningProtector;

public interface IWarningPreInstallationProtector
{
    Task<ICollection<IWarningPreInstallProtector>> GetBrokenProtectorsAsync(ICollection<DeviceDataBundle> devicesToInstall);
}
