using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// A present device as the system reports it.
/// </summary>
public interface IDevice
{
    string? DisplayName { get; }

    string? DeviceInstancePath { get; }

    DeviceType DeviceType { get; }

    /// <summary>
    /// The device's hardware ids followed by its compatible ids.
    /// </summary>
    IReadOnlyList<string> HardwareIds { get; }

    /// <summary>
    /// Path of the INF file of the driver the device uses now; null without a driver.
    /// </summary>
    string? InfPath { get; }

    /// <summary>
    /// The device's problem code; 0 when it works.
    /// </summary>
    int ProblemCode { get; }
}
