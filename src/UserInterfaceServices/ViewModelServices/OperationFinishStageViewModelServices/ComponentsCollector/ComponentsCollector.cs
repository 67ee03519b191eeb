/*
 * Turns the finished operation's components into the list of Component rows shown on the finish
 * screen. Collect keeps only components that expose a result through IResultDisplayable and have a
 * non-null one. It fills each row from GetVersion and IsComponentInstalled. Any exception,
 * including a null payload, is logged and yields an empty list rather than a partial one.
 */
using System;
using System.Collections.Generic;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.ComponentsCollector;

public class ComponentsCollector : IComponentsCollector
{
    public IList<Component> Collect(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));

            var components = new List<Component>();
            
            foreach (var component in operationFinishPayLoad.Components)
            {
                // Components without IResultDisplayable, or whose result is still null, are
                // dropped, so an empty or all-pending component list gives an empty result.
                if (component is IResultDisplayable resultDisplayable &&
                    resultDisplayable.ComponentResult != null)
                {
                    components.Add(new Component
                    {
                        ComponentName = component.Name,
                        Version = GetVersion(component),
                        InstallSuccess = IsComponentInstalled(resultDisplayable)
                    });
                }
            }

            return components;
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while collecting components with results.");
        }

        // Reached only after an exception; rows built before it are discarded, so callers always
        // get a list, never null.
        return new List<Component>();
    }

    /// <summary>
    /// Maps a result to a three-state flag: null when there is no result, true only for
    /// OperationResult.Success, and false for any other outcome.
    /// </summary>
    private static bool? IsComponentInstalled(IResultDisplayable resultDisplayable)
    {
        bool? retVal = false;
        if (resultDisplayable.ComponentResult is null)
        {
            retVal = null;
        }
        else if (resultDisplayable.ComponentResult is not null)
        {
            retVal = resultDisplayable.ComponentResult.OperationResult == Core.Models.Enums.OperationResult.Success;
        }
        
        return retVal;
    }

    private static string GetVersion(IComponent component)
    {
        // Starts from the localized default label, which is kept when the component is not
        // IVersionable or its Version is null; otherwise the version's ToString text is used.
        var componentVersion = Lang.SetupComponentsSelectView_DefaultVersionLabel;

        if (component is IVersionable versionable)
        {
            componentVersion = versionable.Version?.ToString() ?? Lang.SetupComponentsSelectView_DefaultVersionLabel;
        }
        
        return componentVersion;
    }
}
