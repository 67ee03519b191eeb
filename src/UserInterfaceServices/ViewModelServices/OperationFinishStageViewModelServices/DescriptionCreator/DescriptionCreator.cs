/*
 * Picks the finish-screen description by asking IDriverOperationSucceedDefiner whether the driver
 * operation succeeded, then delegating to the success or failure creator. Trailing line breaks are
 * removed from the chosen text, and any exception yields the fatal-failure text.
 */
using System;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.FailedOperationDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator.Creators.SucceedOperationDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.DescriptionCreator;

public class DescriptionCreator : IDescriptionCreator
{
    private readonly IFailedOperationDescriptionCreator _failedOperationDescriptionCreator;
    private readonly ISucceedOperationDescriptionCreator _succeedOperationDescriptionCreator;
    private readonly IDriverOperationSucceedDefiner _driverOperationSucceedDefiner;

    public DescriptionCreator(IFailedOperationDescriptionCreator failedOperationDescriptionCreator, 
        ISucceedOperationDescriptionCreator succeedOperationDescriptionCreator, 
        IDriverOperationSucceedDefiner driverOperationSucceedDefiner)
    {
        _failedOperationDescriptionCreator = failedOperationDescriptionCreator;
        _succeedOperationDescriptionCreator = succeedOperationDescriptionCreator;
        _driverOperationSucceedDefiner = driverOperationSucceedDefiner;
    }

    public string Create(OperationFinishPayLoad operationFinishPayLoad)
    {
        try
        {
            // The payload is passed on unchecked; each creator rejects a null payload inside its
            // own try and returns its fallback text.
            var description = _driverOperationSucceedDefiner.IsOperationSucceed(operationFinishPayLoad)
                ? _succeedOperationDescriptionCreator.Create(operationFinishPayLoad)
                : _failedOperationDescriptionCreator.Create(operationFinishPayLoad);

            // Both creators end their text with AppendLine, so trailing CR and LF characters are
            // stripped: "Done\r\n\r\n" becomes "Done", while inner blank lines stay. A null
            // description would throw here and fall through to the fatal text.
            return description.TrimEnd('\r', '\n');
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong ");
        }

        return Lang.ExceptionView_FatalFailureDescription;
    }
}
