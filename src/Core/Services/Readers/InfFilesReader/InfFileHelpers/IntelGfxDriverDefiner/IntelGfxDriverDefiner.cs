using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;

/// <summary>
/// The installer's graphics driver is a Display INF whose hardware ids carry the graphics vendor's
/// PCI vendor id.
/// </summary>
public class IntelGfxDriverDefiner : IIntelGfxDriverDefiner
{
    private const string GraphicsVendorPciId = "VEN_8086";

    public bool IsIntelGfxDriver(IInfFile infFile) =>
        infFile is DisplayInfFile &&
        infFile.HardwareIds.Any(id => id.Contains(GraphicsVendorPciId, StringComparison.OrdinalIgnoreCase));
}
