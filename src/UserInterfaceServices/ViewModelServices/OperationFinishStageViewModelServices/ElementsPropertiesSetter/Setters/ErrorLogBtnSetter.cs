/*
 * Shows the error-log button only when IDriverOperationSucceedDefiner reports that the driver
 * operation failed. On success nothing is written, so the flag keeps the model's current value;
 * this setter never hides the button. Null arguments throw ArgumentNullException, which
 * ElementsPropertiesSetter catches and logs.
 */
using System;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class ErrorLogBtnSetter : ISetter
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public ErrorLogBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        // Same condition as CloseBtnSetter, so the two buttons appear together.
        if (!_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
        {
            operationFinishModel.IsErrorLogBtnVisible = true;
        }
    }
}
