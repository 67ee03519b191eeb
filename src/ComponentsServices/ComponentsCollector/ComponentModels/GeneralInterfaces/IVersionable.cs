/*
 * Pairs the version a component offers with the version already present.
 */
namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

public interface IVersionable : IComponent
{
    string Version { get; }

    string ExistingVersion { get; }
}
