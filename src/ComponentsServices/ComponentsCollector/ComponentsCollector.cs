using Installer.Core.Models;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector;

/// <summary>
/// The components of every registered creator, in registration order; creators of add-ons that
/// are not bundled give none.
/// </summary>
public class ComponentsCollector : IComponentsCollector
{
    public ComponentsCollector(IEnumerable<IComponentCreator> componentCreators)
    {
        AvailableExtras = new AsyncLazy<ICollection<IComponent>>(() => Task.FromResult<ICollection<IComponent>>(
            componentCreators
                .Select(creator => creator.CreateComponent())
                .Where(component => component is not null)
                .ToList()));
    }

    public AsyncLazy<ICollection<IComponent>> AvailableExtras { get; }
}
