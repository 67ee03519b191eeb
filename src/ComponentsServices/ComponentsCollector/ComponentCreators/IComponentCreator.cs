using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;

/// <summary>
/// Creates one add-on component.
/// </summary>
public interface IComponentCreator
{
    /// <summary>
    /// Null when the add-on is not bundled.
    /// </summary>
    IComponent CreateComponent();
}
