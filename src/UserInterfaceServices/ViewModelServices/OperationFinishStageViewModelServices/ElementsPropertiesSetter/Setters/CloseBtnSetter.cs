/*
 * Shows the close button when IDriverOperationSucceedDefiner judges that the driver operation did
 * not succeed. It only ever sets the flag to true; on success the model's existing value is left
 * as it is. Null arguments throw ArgumentNullException, which ElementsPropertiesSetter catches and
 * logs.
 */
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using System;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class CloseBtnSetter : ISetter
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public CloseBtnSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        // This is the inverse of FinishBtnSetter's condition, so the two buttons follow one
        // verdict.
        if (!_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
        {
            operationFinishModel.IsCloseBtnVisible = true;
        }
    }
}
