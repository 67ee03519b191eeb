/*
 * Builds the full operation finish model from its payload in one synchronous call.
 */
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices;

public interface IOperationFinishModelCreator
{
    OperationFinishModel Create(OperationFinishPayLoad operationFinishPayLoad);
}
