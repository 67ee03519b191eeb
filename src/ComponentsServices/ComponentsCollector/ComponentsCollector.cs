using Installer.Core.Models;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentCreators;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector;

/// <summary>
/// The components of every registered creator, in registration order; creators of add-ons that
/// are not bundled give none, and none are collected with the NoExtras switch.
/// </summary>
public class ComponentsCollector : IComponentsCollector
{
    public ComponentsCollector(IEnumerable<IComponentCreator> componentCreators, IArgsParserService argsParserService)
    {
        AvailableExtras = new AsyncLazy<ICollection<IComponent>>(() => Task.FromResult<ICollection<IComponent>>(
            componentCreators
                .Where(_ => !argsParserService.ParsedSwitches.NoExtras)
                .Select(creator => creator.CreateComponent())
                .Where(component => component is not null)
                .ToList()));
    }

    public AsyncLazy<ICollection<IComponent>> AvailableExtras { get; }
}
