/*
 * Builds a list of Component entries, which are a different type from IComponent, from an
 * operation finish payload.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector;

public interface IComponentsCollector
{
    IList<Component> Collect(OperationFinishPayLoad operationFinishPayLoad);
}
