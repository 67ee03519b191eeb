using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idsa;

/// <summary>
/// The support assistant add-on.
/// </summary>
public interface IIdsaComponent : ISilentInstallable, IVersionable, IDisplayable, IResultDisplayable
{
}
