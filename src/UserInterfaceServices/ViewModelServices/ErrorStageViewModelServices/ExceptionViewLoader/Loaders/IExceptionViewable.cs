/*
 * Describes the error view for one handled exception type: header, description, buttons as
 * commands keyed by string, and an exit code.
 */
using Installer.Core.Models.Enums;
using System.Windows.Input;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader.Loaders;

public interface IExceptionViewable
{
    HandledExceptionType HandledExceptionType { get; }

    string Header { get; }

    string Description { get; }

    Dictionary<string, ICommand> Buttons { get; }

    WinExitCodes ExitCode { get; }
}
