using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models;

/// <summary>
/// A device and the INF file a driver operation uses for it.
/// </summary>
public record DriverDataBundle(IDevice Device, IInfFile InfFile);
