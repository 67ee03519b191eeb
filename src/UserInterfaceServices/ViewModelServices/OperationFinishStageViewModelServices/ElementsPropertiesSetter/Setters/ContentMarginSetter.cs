/*
 * Places the finish screen's content by picking one of two margins from the driver operation's
 * outcome. Unlike the flag setters, it writes the property on both outcomes, so the previous
 * margin is always overwritten.
 */
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using System;
using System.Windows;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class ContentMarginSetter : ISetter
{
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public ContentMarginSetter(IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        // Thickness takes left, top, right, bottom: success gives 225, 155, 48, 0 and failure
        // gives 133, 251, 48, 0.
        operationFinishModel.ContentMargin = _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad) 
            ? new Thickness(225, 155, 48, 0) 
            : new Thickness(133, 251, 48, 0);
    }
}
