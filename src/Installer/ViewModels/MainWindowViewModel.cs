using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Models.StageHelpers;
using Installer.MVVM.Common;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;
using Installer.ViewModels.InstallerStages;
using Installer.ViewModels.InstallerStages.Interfaces;

namespace Installer.ViewModels;

/// <summary>
/// The main window: holds the stage on display.
/// </summary>
public class MainWindowViewModel : BaseViewModel
{
    private BaseViewModel? _currentStage;

    /// <summary>
    /// In auto-install mode, the update stage whose installation starts once it is displayed.
    /// </summary>
    private UpdateStageViewModel? _autoInstallStage;

    public static MainWindowViewModel Instance { get; } = new();

    public BaseViewModel? CurrentStage
    {
        get => _currentStage;
        private set
        {
            _currentStage = value;
            OnPropertyChanged(nameof(CurrentStage));
            OnPropertyChanged(nameof(AssignedBarStepType));
        }
    }

    /// <summary>
    /// The step of the stage on display.
    /// </summary>
    public override LoadingBarStepType AssignedBarStepType => CurrentStage?.AssignedBarStepType ?? LoadingBarStepType.None;

    /// <summary>
    /// Runs the stage's tasks before displaying, displays it, then runs its tasks while displayed.
    /// A stage that displayed another one during its tasks before displaying is not displayed.
    /// The auto-install update stage then starts its installation.
    /// </summary>
    public async Task DisplayStageAsync(BaseViewModel stage)
    {
        var stageBefore = CurrentStage;
        if (stage is IStageWithTasksBeforeDisplaying stageWithTasksBefore)
        {
            foreach (var task in stageWithTasksBefore.BeforeDisplayingTasksAsync)
            {
                await task();
            }

            if (!ReferenceEquals(stageBefore, CurrentStage))
            {
                return;
            }
        }

        Logger.Message($"Displaying the \"{stage.GetType().Name}\" stage.");
        CurrentStage = stage;

        if (stage is IStageWithTasksAfterDisplaying stageWithTasksAfter)
        {
            foreach (var task in stageWithTasksAfter.AfterDisplayingTasksAsync)
            {
                await task();
            }
        }

        if (ReferenceEquals(stage, _autoInstallStage))
        {
            await ((IAsyncCommand)_autoInstallStage.StartCmd).ExecuteAsync();
        }
    }

    /// <summary>
    /// Displays the first stage, the terms stage, followed in auto-install mode by the update stage,
    /// whose installation starts at once; otherwise by the stage the predicted scenario needs.
    /// </summary>
    public async Task DisplayStartStageAsync()
    {
        var container = ContainerConfig.Container;
        if (container.Resolve<IArgsParserService>().ParsedSwitches.AutoInstallMode ==
            Constants.AutoInstallMode_InstallationStage_StartInstallation)
        {
            _autoInstallStage = new UpdateStageViewModel(new UpdateStagePayLoad());
            await DisplayStageAsync(new TermsAndConditionsStageViewModel(_autoInstallStage));
            return;
        }

        var scenario = await container.Resolve<IScenarioPreDefiner>().GetPotentialScenarioAsync();
        Logger.Message($"Predicted scenario: {scenario}.");
        if (scenario == DeviceOperationType.Uninstall)
        {
            var devices = (await container.Resolve<IDeviceBundleCollector>().DisplayDevicesWithDriverInUse)
                .Select(device => new DeviceToUninstall(device))
                .ToList();
            // A single device is not offered for selection, so it is uninstalled as it is.
            if (devices.Count == 1)
            {
                devices[0].IsSelected = true;
            }

            await DisplayStageAsync(new TermsAndConditionsStageViewModel(new UninstallStageViewModel(devices)));
            return;
        }

        var isDriverCorrupted = false;
        foreach (var deviceValidator in container.Resolve<IEnumerable<IDeviceValidator>>())
        {
            isDriverCorrupted |= await deviceValidator.IsDeviceCorruptedAsync();
        }

        if (scenario == DeviceOperationType.Repair || isDriverCorrupted)
        {
            var updateStage = new UpdateStageViewModel(new UpdateStagePayLoad
            {
                IsTheSameDriverAlreadyInstalled = scenario == DeviceOperationType.Repair,
                IsInstalledDriverCorrupted = isDriverCorrupted
            });
            await DisplayStageAsync(new TermsAndConditionsStageViewModel(updateStage));
            return;
        }

        await DisplayStageAsync(new TermsAndConditionsStageViewModel());
    }

    /// <summary>
    /// Closes the installer as cancelled by the user.
    /// </summary>
    public Task CloseAppAsync()
    {
        ContainerConfig.Container.Resolve<IAppCloser>().CloseApp(WinExitCodes.UserCancelled);
        return Task.CompletedTask;
    }
}
