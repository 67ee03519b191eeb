using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Models.InstallationStages;

/// <summary>
/// What the finish stage is built from.
/// </summary>
public class OperationFinishPayLoad
{
    public DeviceOperationType DeviceOperationType { get; init; }

    /// <summary>
    /// The components of the operation, the graphics driver entry with the driver result among them.
    /// </summary>
    public ICollection<IComponent> Components { get; init; } = new List<IComponent>();

    public ICollection<DeviceDataBundle> GraphicsAndOtherDevices { get; init; } = new List<DeviceDataBundle>();

    public bool RebootRequired { get; init; }
}
