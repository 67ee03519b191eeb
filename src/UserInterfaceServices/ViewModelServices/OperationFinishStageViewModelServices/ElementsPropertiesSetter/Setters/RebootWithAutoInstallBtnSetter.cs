/*
 * Shows the reboot-with-auto-install button when the graphics driver's result carries a Windows
 * return code from a fixed list. Only the first IGfxBlankComponent in the payload is inspected,
 * and its result must be a DriverResult; otherwise the flag is left unchanged.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Models.Results;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using System.Linq;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

public class RebootWithAutoInstallBtnSetter : ISetter
{
    /// <summary>
    /// Return codes for which the button is offered; matching is by exact integer equality.
    /// </summary>
    private static readonly ICollection<int> ErrorsHandledByAutoReboot = new List<int>
    {
        1072,
        -536870377,
    };
    
    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
        _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

        var component = operationFinishPayLoad.Components.FirstOrDefault(c => c is IGfxBlankComponent) as IGfxBlankComponent;
        if (component is { ComponentResult: DriverResult driverResult } && NeedsAutoReboot(driverResult))
        {
            operationFinishModel.IsRebootWithAutoInstallButtonVisible = true;
        }
    }

    /// <summary>
    /// A missing WinApiReturnCode never matches. A code of 1072 returns true, while any value not
    /// in the list returns false.
    /// </summary>
    private static bool NeedsAutoReboot(DriverResult driverResult) =>
        driverResult.WinApiReturnCode.HasValue && ErrorsHandledByAutoReboot.Any(t => t.Equals(driverResult.WinApiReturnCode.Value));
}
