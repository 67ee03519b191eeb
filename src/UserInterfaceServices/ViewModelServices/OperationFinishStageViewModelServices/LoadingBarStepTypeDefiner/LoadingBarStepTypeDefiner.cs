/*
 * Maps the driver outcome of a finished operation to the final loading-bar step: Done when the
 * blank graphics driver succeeded, None otherwise.
 */
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Installer.Models.InstallationStages;
using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner;

public class LoadingBarStepTypeDefiner : ILoadingBarStepTypeDefiner
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public LoadingBarStepTypeDefiner(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public LoadingBarStepType Define(OperationFinishPayLoad operationFinishPayLoad)
    {
        // A null payload needs no check here, because the definer catches it and returns false,
        // which yields None.
        var isDriverOperationSucceed = _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad);

        return isDriverOperationSucceed ? LoadingBarStepType.Done : LoadingBarStepType.None;
    }
}
