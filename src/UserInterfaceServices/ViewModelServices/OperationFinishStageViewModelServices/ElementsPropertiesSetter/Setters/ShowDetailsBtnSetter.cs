/*
 * Shows the details button only when IDriverOperationSucceedDefiner reports that the driver
 * operation succeeded. On failure the flag is not written, so the model's current value stands.
 * Null arguments throw ArgumentNullException, which ElementsPropertiesSetter catches and logs.
 */
using System;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class ShowDetailsBtnSetter : ISetter
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public ShowDetailsBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        // Same success condition as FinishBtnSetter, so the two buttons appear together.
        if (_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
        {
            operationFinishModel.IsShowDetailsBtnVisible = true;
        }
    }
}
