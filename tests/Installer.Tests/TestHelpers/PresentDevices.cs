using Installer.Core.Services.Readers.DevicesReader;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Tests;

/// <summary>
/// Stand-in for the devices Windows reports as present.
/// </summary>
internal sealed class PresentDevices(params IDevice[] devices) : IDevicesReader
{
    public ICollection<IDevice> ReadDevices() => devices;
}
