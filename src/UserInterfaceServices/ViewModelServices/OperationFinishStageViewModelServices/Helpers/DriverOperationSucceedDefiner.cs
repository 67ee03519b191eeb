/*
 * Treats the operation as succeeded when at least one blank graphics driver component in the
 * payload reports a Success result. Unlike the components check, a null result counts as failure.
 * An empty component list, a null payload or any exception yields false.
 */
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Models.InstallationStages;
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public class DriverOperationSucceedDefiner : IDriverOperationSucceedDefiner
{
    public bool IsOperationSucceed(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            if (operationFinishPayLoad == null)
            {
                throw new ArgumentNullException(nameof(operationFinishPayLoad));
            }

            foreach (var currentComponent in operationFinishPayLoad.Components)
            {
                if (currentComponent is not IGfxBlankComponent blankGfxDriver)
                {
                    continue;
                }

                // Example: two blank components, the first with a non-success result and the
                // second with Success, return true at the second; the loop stops at the first
                // success.
                if (blankGfxDriver.ComponentResult != null &&
                    blankGfxDriver.ComponentResult.OperationResult == OperationResult.Success)
                {
                    return true;
                }
            }

            return false;
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while determining if operation succeed.");
        }

        return false;
    }
}
