/*
 * Applies every registered ISetter to the finish-screen model, in the order the injected sequence
 * yields them. Each setter reads the payload and writes its own model properties.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter.Setters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ElementsPropertiesSetter;

public class ElementsPropertiesSetter : IElementsPropertiesSetter
{
    private readonly IEnumerable<ISetter> _setters;

    public ElementsPropertiesSetter(IEnumerable<ISetter> setters)
    {
        _setters = setters;
    }

    public void Set(OperationFinishPayLoad operationFinishPayLoad, OperationFinishModel operationFinishModel)
    {
        try
        {
            _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));
            _ = operationFinishModel ?? throw new ArgumentNullException(nameof(operationFinishModel));

            // An exception from one setter ends the loop, so the setters after it are skipped and
            // their properties keep the model's existing values; the exception is only logged.
            foreach (var setter in _setters)
            {
                setter.Set(operationFinishPayLoad, operationFinishModel);
            }
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while setting elements visibility.");
        }
    }
}
