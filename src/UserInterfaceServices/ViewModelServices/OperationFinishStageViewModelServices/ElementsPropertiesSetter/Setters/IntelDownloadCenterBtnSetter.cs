/*
 * Makes the download center link visible after an uninstall; for any other operation type the flag
 * keeps the model's existing value. Null arguments throw ArgumentNullException, which
 * ElementsPropertiesSetter catches and logs.
 */
using System;
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class IntelDownloadCenterBtnSetter : ISetter
{
    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        if (operationFinishPayLoad.DeviceOperationType == DeviceOperationType.Uninstall)
        {
            operationFinishModel.IsIntelDownloadCenterVisible = true;
        }
    }
}
