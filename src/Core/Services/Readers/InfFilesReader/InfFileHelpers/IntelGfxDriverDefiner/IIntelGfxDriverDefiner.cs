using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;

/// <summary>
/// Recognises the graphics driver this installer carries.
/// </summary>
public interface IIntelGfxDriverDefiner
{
    /// <summary>
    /// True for a display INF whose hardware ids carry the graphics vendor's PCI id.
    /// </summary>
    bool IsIntelGfxDriver(IInfFile infFile);
}
