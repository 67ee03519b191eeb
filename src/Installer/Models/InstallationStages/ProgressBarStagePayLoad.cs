using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Models.InstallationStages;

/// <summary>
/// What the progress stage runs: the driver operation on the devices, then the components.
/// </summary>
public class ProgressBarStagePayLoad
{
    public ProgressBarStagePayLoad(AsyncLazy<ICollection<DeviceDataBundle>> devices, DeviceOperationType deviceOperationType)
        : this(devices, deviceOperationType, new List<IComponent>())
    {
    }

    public ProgressBarStagePayLoad(AsyncLazy<ICollection<DeviceDataBundle>> devices, DeviceOperationType deviceOperationType,
        ICollection<IComponent> components)
    {
        Devices = devices;
        DeviceOperationType = deviceOperationType;
        Components = components;
    }

    /// <summary>
    /// Collected when the progress stage first awaits them.
    /// </summary>
    public AsyncLazy<ICollection<DeviceDataBundle>> Devices { get; }

    public DeviceOperationType DeviceOperationType { get; set; }

    public ICollection<IComponent> Components { get; }
}
