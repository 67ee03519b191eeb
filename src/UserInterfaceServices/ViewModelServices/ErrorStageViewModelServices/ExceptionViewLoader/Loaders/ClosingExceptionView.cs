/*
 * Base for error views whose one button, labelled with the localized close text, closes the
 * installer with the exit code the subclass supplies. Subclasses provide only the handled type,
 * header, description and exit code.
 */
using System.Windows.Input;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

/// <summary>
/// An error after which the installer can only close, with the view's exit code.
/// </summary>
public abstract class ClosingExceptionView : IExceptionViewable
{
    private readonly IAppCloser _appCloser;

    protected ClosingExceptionView(IAppCloser appCloser)
    {
        _appCloser = appCloser;
    }

    public abstract HandledExceptionType HandledExceptionType { get; }

    public abstract string Header { get; }

    public abstract string Description { get; }

    /// <summary>
    /// A new dictionary and command are built on each read. The lambda reads ExitCode when the
    /// button is clicked, not when it is built.
    /// </summary>
    public Dictionary<string, ICommand> Buttons => new()
    {
        [Lang.ExceptionView_CloseButton] = new RelayCommand(() => _appCloser.CloseApp(ExitCode))
    };

    public abstract WinExitCodes ExitCode { get; }
}
