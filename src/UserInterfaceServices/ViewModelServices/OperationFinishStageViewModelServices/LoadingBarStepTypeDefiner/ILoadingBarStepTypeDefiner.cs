/*
 * Maps an operation finish payload to one loading bar step type value.
 */
using Installer.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner;

public interface ILoadingBarStepTypeDefiner
{
    LoadingBarStepType Define(OperationFinishPayLoad operationFinishPayLoad);
}
