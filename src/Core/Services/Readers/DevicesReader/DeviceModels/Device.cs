using Installer.Core.Models.Enums;

namespace Installer.Core.Services.Readers.DevicesReader.DeviceModels;

/// <summary>
/// A present device as SetupAPI reports it.
/// </summary>
public sealed record Device(
    string? DisplayName,
    string? DeviceInstancePath,
    DeviceType DeviceType,
    IReadOnlyList<string> HardwareIds,
    string? InfPath,
    int ProblemCode) : IDevice;
