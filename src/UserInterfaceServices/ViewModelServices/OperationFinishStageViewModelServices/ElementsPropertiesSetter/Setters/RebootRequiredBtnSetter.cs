/*
 * Copies the payload's RebootRequired flag straight into the model on every call, so both true and
 * false reach the view. Null arguments throw ArgumentNullException, which ElementsPropertiesSetter
 * catches and logs.
 */
using System;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class RebootRequiredBtnSetter : ISetter
{
    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        operationFinishModel.IsRebootRequired = operationFinishPayLoad.RebootRequired;
    }
}
