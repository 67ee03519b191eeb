/*
 * Decides from an operation finish payload whether the component operations succeeded.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public interface IComponentsOperationSucceedDefiner
{
    bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad);
}
