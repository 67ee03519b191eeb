using System.Windows.Input;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.ErrorStageViewModelServices.ExceptionViewLoader;

namespace Installer.ViewModels.InstallerStages;

/// <summary>
/// The error stage of one handled exception type: its texts and its buttons.
/// </summary>
public class ErrorStageViewModel : BaseViewModel
{
    private readonly ErrorStageModel _errorStageModel;

    public ErrorStageViewModel(HandledExceptionType handledExceptionType)
    {
        _errorStageModel = ContainerConfig.Container.Resolve<IExceptionViewLoader>().GetLoadedExceptionModel(handledExceptionType);
    }

    public string Header => _errorStageModel.Header;

    public string Description => _errorStageModel.Description;

    /// <summary>
    /// Button captions and their commands.
    /// </summary>
    public Dictionary<string, ICommand> Buttons => _errorStageModel.Buttons;
}
