using Installer.Core.Models;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;

/// <summary>
/// The INF files in the installer's folder tree.
/// </summary>
public interface IInstallerDriverCollector
{
    /// <summary>
    /// Read once, on the first await.
    /// </summary>
    AsyncLazy<ICollection<IInfFile>> InstallerInfFiles { get; }
}
