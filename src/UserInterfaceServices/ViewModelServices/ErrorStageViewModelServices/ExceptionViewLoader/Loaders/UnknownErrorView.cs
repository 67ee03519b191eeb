using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

/// <summary>
/// An unexpected error: the installer can only close, with a fatal exit code.
/// </summary>
public class UnknownErrorView : IExceptionViewable
{
    private readonly IAppCloser _appCloser;

    public UnknownErrorView(IAppCloser appCloser)
    {
        _appCloser = appCloser;
    }

    public HandledExceptionType HandledExceptionType => HandledExceptionType.UnknownError;

    public string Header => Lang.ExceptionView_FatalfailureHeader;

    public string Description => Lang.ExceptionView_FatalFailureDescription;

    public Dictionary<string, ICommand> Buttons => new()
    {
        [Lang.ExceptionView_CloseButton] = new RelayCommand(() => _appCloser.CloseApp(ExitCode))
    };

    public WinExitCodes ExitCode => WinExitCodes.Fatal;
}
