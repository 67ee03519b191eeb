/*
 * Presents the end of an operation using a model built from the finish payload and a step-bar type
 * derived from that payload, both computed once in the constructor. Its commands close the app
 * with an exit code, reboot, open the log or the download-center link, or run the auto-reboot
 * path. Finishing and rebooting first launch the control app from the payload's
 * IIgccNextComponent, but only when its checkbox is shown and checked. The installation details
 * are read from the logger each time that property is read.
 */
using System.Windows.Input;
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.LoggingServices;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.UserInterfaceServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;
using Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.LoadingBarStepTypeDefiner;

namespace Installer.ViewModels.InstallerStages;

/// <summary>
/// The finish stage: the outcome of the operation and the buttons its model shows.
/// </summary>
public class OperationFinishStageViewModel : BaseViewModel
{
    private readonly OperationFinishPayLoad _operationFinishPayLoad;
    private readonly LoadingBarStepType _loadingBarStepType;
    /// <summary>
    /// Shared by the finish, close and reboot commands.
    /// </summary>
    private readonly IAppCloser _appCloser = ContainerConfig.Container.Resolve<IAppCloser>();
    private bool _isDetailsVisible;

    public OperationFinishStageViewModel(OperationFinishPayLoad operationFinishPayLoad)
    {
        _operationFinishPayLoad = operationFinishPayLoad;
        // Both values are computed once from the payload. AssignedBarStepType returns the stored
        // step type instead of computing it again.
        Model = ContainerConfig.Container.Resolve<IOperationFinishModelCreator>().Create(operationFinishPayLoad);
        _loadingBarStepType = ContainerConfig.Container.Resolve<ILoadingBarStepTypeDefiner>().Define(operationFinishPayLoad);

        FinishCmd = new RelayCommand(Finish);
        // Close always exits with the failure code, whatever outcome the stage shows.
        CloseCmd = new RelayCommand(() => _appCloser.CloseApp(WinExitCodes.Failure));
        // The opener is resolved each time the command runs, not at construction.
        OpenErrorLogCmd = new AsyncCommand(() => ContainerConfig.Container.Resolve<ILogFileOpener>().OpenLogFileAsync());
        ShowDetailsCmd = new RelayCommand(() => IsDetailsVisible = !IsDetailsVisible);
        RebootCmd = new RelayCommand(Reboot);
        RebootWithAutoInstallCmd = new AsyncCommand(() =>
            ContainerConfig.Container.Resolve<IAutoRebootDefiner>().ExecuteAutoRebootAsync());
        OpenDownloadCenterCmd = new RelayCommand(() =>
            ContainerConfig.Container.Resolve<IBrowserLinkOpener>().OpenLinkInBrowser(Lang.Link_DownloadCenter));
    }

    public override LoadingBarStepType AssignedBarStepType => _loadingBarStepType;

    public OperationFinishModel Model { get; }

    /// <summary>
    /// The installation details log.
    /// </summary>
    public string InstallationDetails =>
        string.Join(Environment.NewLine, ContainerConfig.Container.Resolve<IInstallationDetailsLogger>().InstallationDetails);

    public bool IsDetailsVisible
    {
        get => _isDetailsVisible;
        private set
        {
            _isDetailsVisible = value;
            OnPropertyChanged(nameof(IsDetailsVisible));
        }
    }

    public ICommand FinishCmd { get; }

    public ICommand CloseCmd { get; }

    public ICommand OpenErrorLogCmd { get; }

    public ICommand ShowDetailsCmd { get; }

    public ICommand RebootCmd { get; }

    public ICommand RebootWithAutoInstallCmd { get; }

    public ICommand OpenDownloadCenterCmd { get; }

    private void Finish()
    {
        // The launch is moved to after the reboot when the model requires one. For example,
        // IsRebootRequired true gives afterReboot true and the exit code SuccessRebootRequired,
        // while false gives an immediate launch and Success.
        LaunchControlAppIfChecked(afterReboot: Model.IsRebootRequired);
        _appCloser.CloseApp(Model.IsRebootRequired ? WinExitCodes.SuccessRebootRequired : WinExitCodes.Success);
    }

    private void Reboot()
    {
        LaunchControlAppIfChecked(afterReboot: true);
        // Unlike Finish, this always treats the launch as after the reboot and asks the closer to
        // reboot.
        _appCloser.CloseApp(WinExitCodes.SuccessRebootRequired, reboot: true);
    }

    /// <summary>
    /// Launches the control app now, or registers it for after the reboot, when its checkbox is
    /// shown and checked.
    /// </summary>
    private void LaunchControlAppIfChecked(bool afterReboot)
    {
        // Only the first IIgccNextComponent in the payload is considered; if there is none,
        // nothing is launched.
        var igccNextComponent = _operationFinishPayLoad.Components.OfType<IIgccNextComponent>().FirstOrDefault();
        // All three conditions must hold, so a checkbox that is checked but hidden launches
        // nothing.
        if (Model.IsIgccNextCheckboxVisible && Model.IsIgccNextCheckboxChecked && igccNextComponent is not null)
        {
            ContainerConfig.Container.Resolve<IIgccNextLauncher>().Launch(igccNextComponent, afterReboot);
        }
    }
}
