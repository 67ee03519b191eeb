using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Services.Readers.DevicesReader;

/// <summary>
/// Reads the present display and audio devices.
/// </summary>
public interface IDevicesReader
{
    ICollection<IDevice> ReadDevices();
}
