/*
 * Error view for HandledExceptionType.UnknownError. It shows the fatal-failure header and
 * description, and its inherited close button ends the installer with WinExitCodes.Fatal.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

/// <summary>
/// An unexpected error: the installer closes with a fatal exit code.
/// </summary>
public class UnknownErrorView : ClosingExceptionView
{
    /// <summary>
    /// The closer is handed to the base class, which runs it from the close button.
    /// </summary>
    public UnknownErrorView(IAppCloser appCloser) : base(appCloser)
    {
    }

    public override HandledExceptionType HandledExceptionType => HandledExceptionType.UnknownError;

    public override string Header => Lang.ExceptionView_FatalfailureHeader;

    public override string Description => Lang.ExceptionView_FatalFailureDescription;

    public override WinExitCodes ExitCode => WinExitCodes.Fatal;
}
