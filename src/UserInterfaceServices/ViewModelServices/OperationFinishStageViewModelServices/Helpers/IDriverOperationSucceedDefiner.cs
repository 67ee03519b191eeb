/*
 * Decides from an operation finish payload whether the driver operation succeeded.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public interface IDriverOperationSucceedDefiner
{
    bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad);
}
