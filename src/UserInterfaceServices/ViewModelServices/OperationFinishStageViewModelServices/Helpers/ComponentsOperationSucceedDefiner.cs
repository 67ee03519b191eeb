/*
 * Decides whether every optional component with a displayable result finished successfully. Blank
 * graphics driver components are ignored here, since DriverOperationSucceedDefiner judges them
 * separately. A null result counts as success, while a null payload or any exception counts as
 * failure.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Models.InstallationStages;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public class ComponentsOperationSucceedDefiner : IComponentsOperationSucceedDefiner
{
    /// <summary>
    /// All returns true on an empty sequence, so a payload with no qualifying components counts as
    /// succeeded. Example: displayable components with results Success and null give true; adding
    /// one with any other result gives false.
    /// </summary>
    public bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            if (operationFinishPayLoad == null)
            {
                throw new ArgumentNullException(nameof(operationFinishPayLoad));
            }

            // Note: exclude Blank Gfx components and components, which haven't a displayable result.
            return operationFinishPayLoad.Components
                .Where(c =>
                    !(c is IGfxBlankComponent) &&
                    c is IResultDisplayable)
                .All(IsComponentInstallationSucceed);
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while determining if components operation succeed.");
        }

        return false;
    }

    /// <summary>
    /// Returns false for anything that is not IResultDisplayable, although the caller's filter
    /// already removes those.
    /// </summary>
    private static bool IsComponentInstallationSucceed(IComponent component)
    {
        if (component is IResultDisplayable display)
        {
            if (display.ComponentResult == null || display.ComponentResult.OperationResult == OperationResult.Success)
            {
                return true;
            }
        }

        return false;
    }
}
