/*
 * Describes a component by read-only group, name and link, with three flags any holder may set.
 */
namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

public interface IComponent
{
    string GroupName { get; }

    string Name { get; }

    string Link { get; }

    bool IsCheckboxBlocked { get; set; }

    bool IsSubComponent { get; set; }

    bool IsSelected { get; set; }
}
