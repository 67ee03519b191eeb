using Installer.Core.Services.Readers.DevicesReader.DeviceModels;

namespace Installer.Core.Models;

/// <summary>
/// Results of rolling back a series of devices.
/// </summary>
public class DeviceOperationsSummary : OperationsSummary<IDevice>
{
    public DeviceOperationsSummary(int operationsCount) : base(operationsCount)
    {
    }
}
