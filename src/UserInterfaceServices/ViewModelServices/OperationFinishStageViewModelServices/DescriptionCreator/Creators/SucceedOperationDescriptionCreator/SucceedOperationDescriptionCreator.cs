/*
 * Builds the text shown after a successful operation. A reboot notice comes first when needed. For
 * non-uninstall operations where IsAnyPlatformDg2 holds, a notification line follows. The
 * per-operation completion text is used only when neither was written, and exceptions, including a
 * null payload, are logged and give an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Readers.DevicesReader.DeviceHelpers.DeviceGenerationDeterminer;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator;

public class SucceedOperationDescriptionCreator : ISucceedOperationDescriptionCreator
{
    /// <summary>
    /// Completion text per operation type; a type missing here, with no other line written, yields
    /// an empty description.
    /// </summary>
    private static readonly IDictionary<DeviceOperationType, string> DescriptionDefinitions = new Dictionary<DeviceOperationType, string>
    {
        { DeviceOperationType.Install, Lang.OperationCompleteView_UpdateComplete_Description },
        { DeviceOperationType.StartOver, Lang.OperationCompleteView_StartOverComplete_Description },
        { DeviceOperationType.Uninstall, Lang.OperationCompleteView_UninstallComplete_Description },
        { DeviceOperationType.Rebar, Lang.OperationCompleteView_RepairComplete_Description }
    };
    
    private readonly IDeviceGenerationDeterminer _deviceGenerationDeterminer;
    
    public SucceedOperationDescriptionCreator(IDeviceGenerationDeterminer deviceGenerationDeterminer)
    {
        _deviceGenerationDeterminer = deviceGenerationDeterminer;
    }

    public string Create(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            _ = operationFinishPayLoad ?? throw new ArgumentNullException(nameof(operationFinishPayLoad));

            var builder = new StringBuilder();

            if (operationFinishPayLoad.RebootRequired)
            {
                builder.AppendLine(Lang.OperationCompleteView_ReboootRequired);
            }

            if (_deviceGenerationDeterminer.IsAnyPlatformDg2(operationFinishPayLoad.GraphicsAndOtherDevices) &&
                operationFinishPayLoad.DeviceOperationType != DeviceOperationType.Uninstall)
            {
                // Separates the notification from the reboot notice with a blank line so the two
                // are not run together; with no reboot notice nothing is inserted.
                if (builder.Length > 0)
                {
                    builder.AppendLine();
                }

                builder.AppendLine(Lang.OperationCompleteView_RebarNotificationMsg);
            }

            // The completion text is a fallback: an Install needing a reboot shows only the reboot
            // notice, while an Install with no reboot and no notification shows the
            // update-complete text.
            if (builder.Length == 0 && DescriptionDefinitions.ContainsKey(operationFinishPayLoad.DeviceOperationType))
            {
                builder.AppendLine(DescriptionDefinitions[operationFinishPayLoad.DeviceOperationType]);
            }

            return builder.ToString();
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while getting description on succeed operation.");
        }

        return string.Empty;
    }
}
