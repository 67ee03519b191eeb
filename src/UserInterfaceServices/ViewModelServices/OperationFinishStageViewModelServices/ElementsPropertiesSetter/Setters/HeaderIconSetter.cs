/*
 * Chooses the header icon from two verdicts in priority order. A failed driver operation gives the
 * red cross; a successful driver with a failed components verdict gives the yellow exclamation
 * mark. When both succeed nothing is written, so the icon's image and visibility stay as the model
 * had them.
 */
using Installer.Models.InstallationStages;
using Installer.Resources;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using System;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class HeaderIconSetter : ISetter
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;
    private readonly IComponentsOperationSucceedDefiner _componentsOperationSucceedDefiner;
    
    public HeaderIconSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner, 
        IComponentsOperationSucceedDefiner componentsOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
        _componentsOperationSucceedDefiner = componentsOperationSucceedDefiner;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        if (!_driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
        {
            operationFinishModel.HeaderIconImage = ResourcesConstants.RedCrossImg;
            operationFinishModel.IsHeaderIconVisible = true;
        }
        else if (!_componentsOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad))
        {
            operationFinishModel.HeaderIconImage = ResourcesConstants.YellowExclamationMark;
            operationFinishModel.IsHeaderIconVisible = true;
        }
    }
}
