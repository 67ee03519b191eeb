/*
 * Computes a driver installation size, as a long, for one device paired with one INF file
 * description.
 */
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.PlatformPreparationChecker.Helpers;

public interface IDriverInstallSizeCounter
{
    long GetInstallationSize(IDevice device, IInfFile infFile);
}
