/*
 * Adds installing to a component: a settable installer path, the other component types it needs, a
 * possibility check and a synchronous run that returns a result.
 */
using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

public interface ISilentInstallable : IComponent
{
    string InstallerPath { get; set; }

    Type[] OtherComponentsNeeded { get; }

    bool IsInstallationPossible();

    IOperationResult ExecuteInstallation();
}
