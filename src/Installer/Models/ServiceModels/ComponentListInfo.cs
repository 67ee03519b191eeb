using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Models.ServiceModels;

/// <summary>
/// The custom list's components and the one the user clicked.
/// </summary>
public class ComponentListInfo
{
    public ComponentListInfo(IEnumerable<IDisplayable> availableComponents, IDisplayable? selectedComponent)
    {
        AvailableComponents = availableComponents;
        SelectedComponent = selectedComponent;
    }

    public IEnumerable<IDisplayable> AvailableComponents { get; }

    public IDisplayable? SelectedComponent { get; }

    /// <summary>
    /// The component that heads the clicked component's group (its Name is the group name); null
    /// when the group has none.
    /// </summary>
    public IDisplayable? GetMainComponentOfGroup() =>
        SelectedComponent is null
            ? null
            : AvailableComponents.FirstOrDefault(c =>
                c.GroupName.Equals(SelectedComponent.GroupName, StringComparison.Ordinal) &&
                c.Name.Equals(c.GroupName, StringComparison.Ordinal));
}
