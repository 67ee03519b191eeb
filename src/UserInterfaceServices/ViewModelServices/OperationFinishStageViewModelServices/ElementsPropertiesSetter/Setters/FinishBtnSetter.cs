/*
 * Shows the finish button only when IDriverOperationSucceedDefiner reports success, the opposite
 * condition to the close and error-log buttons. On failure the flag is left untouched rather than
 * set to false. Null arguments throw ArgumentNullException, which ElementsPropertiesSetter catches
 * and logs.
 */
using System;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class FinishBtnSetter : ISetter
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public FinishBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));
        
        // Same verdict that ShowDetailsBtnSetter uses, so both appear together after a successful
        // driver operation.
        if (_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
        {
            operationFinishModel.IsFinishBtnVisible = true;
        }
    }
}
