using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;

/// <summary>
/// The graphics driver's entry among the components, carrying the driver result.
/// </summary>
public interface IGfxBlankComponent : IDisplayable, IVersionable, IResultDisplayable
{
    IGfxBlankComponent Create();
}
