/*
 * Builds the multi-line text shown when an operation failed. Create writes up to three lines in a
 * fixed order: a message chosen by the operation type, the system error code with its Windows
 * message, and the installer exit code. The system code comes from the first failing graphics
 * driver component. Any exception, such as a null payload, is logged and replaced by the generic
 * fatal-failure text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.ApplicationServices.AppExitCodeSelector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using System.ComponentModel;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator;

public class FailedOperationDescriptionCreator : IFailedOperationDescriptionCreator
{
    /// <summary>
    /// Message per operation type, where Install and StartOver share the same text. The Lang
    /// strings are read once, when the type is initialized. A type missing from the map simply gets
    /// no first line.
    /// </summary>
    private static readonly IDictionary<DeviceOperationType, string> DescriptionDefinitions = new Dictionary<DeviceOperationType, string>
    {
        { DeviceOperationType.Uninstall, Lang.UninstallationFailed_Message },
        { DeviceOperationType.Install, Lang.InstallationFailed_Message },
        { DeviceOperationType.StartOver, Lang.InstallationFailed_Message },
        { DeviceOperationType.Rebar, Lang.ExceptionView_RepairFailedDescription }
    };
    
    private readonly IAppExitCodeSelector _appExitCodeSelector;

    public FailedOperationDescriptionCreator(IAppExitCodeSelector appExitCodeSelector)
    {
        _appExitCodeSelector = appExitCodeSelector;
    }

    public string Create(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));

            var builder = new StringBuilder();

            if (DescriptionDefinitions.ContainsKey(operationFinishPayLoad.DeviceOperationType))
            {
                builder.AppendLine(DescriptionDefinitions[operationFinishPayLoad.DeviceOperationType]);
            }

            AppendSystemExitCode(builder, operationFinishPayLoad);
            AppendInstallerExitCode(builder);

            return builder.ToString();
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting description on failed operation");
        }

        return Lang.ExceptionView_FatalFailureDescription;
    }

    private static void AppendSystemExitCode(StringBuilder builder, OperationFinishPayLoad payLoad)
    {
        // Only the first IGfxBlankComponent is reported whose result is a DriverResult that is not
        // Success and carries a WinApiReturnCode. The break stops after it, so at most one system
        // code line is written.
        foreach (var component in payLoad.Components)
        {
            if (component is IGfxBlankComponent gfxDriverComponent &&
                gfxDriverComponent.ComponentResult is DriverResult { OperationResult: not OperationResult.Success }
                    componentDriverResult &&
                componentDriverResult.WinApiReturnCode != null)
            {
                int winApiErrorCode = componentDriverResult.WinApiReturnCode.Value;
                
                // Win32Exception(code).Message supplies the system's text for the code; for code 5
                // the line reads as the prefix, 5, a dash and that text in quotes.
                builder.AppendLine(CultureInfo.CurrentCulture, 
                    $"{Lang.ExceptionView_SystemErrorCodePrefix} {winApiErrorCode} - \"{new Win32Exception(winApiErrorCode).Message}\"");
                break;
            }
        }
    }

    private void AppendInstallerExitCode(StringBuilder builder)
    {
        // The exit code comes from the selector, asked with WinExitCodes.Failure and false; this
        // line is written in every failed description, even when no other line is.
        builder.AppendLine(CultureInfo.CurrentCulture, $"{Lang.ExceptionView_InstallerExitCodePrefix} {_appExitCodeSelector.GetExitCode(WinExitCodes.Failure, false)}");
    }
}
