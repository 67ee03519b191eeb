using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;

/// <summary>
/// The computing improvement program add-on.
/// </summary>
public interface IIdcaComponent : ISilentInstallable, IVersionable, IDisplayable, IResultDisplayable
{
}
