/*
 * Decides whether the finish screen offers to launch IgccNext. The checkbox is shown, checked and
 * allowed only when all three conditions hold: the NoExtras switch is absent, the graphics driver
 * succeeded in an install-type operation, and an IIgccNextComponent succeeded. Otherwise the model
 * is not changed, and a disabled message is logged when such a component exists.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using System;
using System.Linq;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class IgccNextLaunchSetter : ISetter
{
    private readonly IArgsParserService _argsParserService;
    
    public IgccNextLaunchSetter(IArgsParserService argsParserService)
    {
        _argsParserService = argsParserService;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        // The conditions are evaluated left to right and stop at the first false one, so with
        // NoExtras set neither component check runs.
        if (!_argsParserService.ParsedSwitches.NoExtras &&
            IsGfxDriverOperationSuccessful(operationFinishPayLoad) &&
            IsIgccNextOperationSuccessful(operationFinishPayLoad))
        {
            Logger.Message("Arc Control launch option: Enabled");

            operationFinishModel.IsIgccNextCheckboxVisible = true;
            operationFinishModel.IsIgccNextCheckboxChecked = true;
            operationFinishModel.CanDisplayIgccNextCheckbox = true;
        }
        else if (operationFinishPayLoad.Components.Any(c => c is IIgccNextComponent))
        {
            Logger.Message("Arc Control launch option: Disabled");
        }
    }

    private static bool IsGfxDriverOperationSuccessful(OperationFinishPayLoad operationFinishPayLoad)
    {
        // Uninstall, and any type other than Install, Rebar or StartOver, returns false, so the
        // checkbox never appears after an uninstall.
        if (operationFinishPayLoad.DeviceOperationType is DeviceOperationType.Install or DeviceOperationType.Rebar or 
            DeviceOperationType.StartOver)
        {
            // The extended property pattern does not match a null ComponentResult, so a component
            // without a result counts as not successful instead of throwing.
            return operationFinishPayLoad.Components.Any(c => c is IGfxBlankComponent
            {
                ComponentResult.OperationResult: OperationResult.Success
            });
        }

        return false;
    }

    private bool IsIgccNextOperationSuccessful(OperationFinishPayLoad operationFinishPayLoad)
    {
        return operationFinishPayLoad.Components.Any(c => c is IIgccNextComponent
        {
            ComponentResult.OperationResult: OperationResult.Success
        });
    }
}
