using Installer.Core.Models;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector;

/// <summary>
/// The add-on components bundled with the installer.
/// </summary>
public interface IComponentsCollector
{
    /// <summary>
    /// Collected once, on the first await.
    /// </summary>
    AsyncLazy<ICollection<IComponent>> AvailableExtras { get; }
}
