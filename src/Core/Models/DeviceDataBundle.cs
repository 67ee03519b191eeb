using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Models;

/// <summary>
/// A device with the INF file it uses now and the installer's INF file that supports it.
/// </summary>
public record DeviceDataBundle(IDevice Device, IInfFile? InfUsedByDevice, IInfFile? MatchingInstallerInf);
