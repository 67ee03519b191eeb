/*
 * Runs the installation as its single after-display task. It subscribes to status changes, awaits
 * the payload's devices and executes the driver operation on them. It then stores that result on a
 * component from IGfxBlankComponent.Create, places that component first, and installs it together
 * with the payload's components. Finally it displays a finish stage built from those components
 * and devices. The reboot flag is true when any result-displayable component reports a required
 * reboot. The status handler is removed in a finally block, so it is detached on success or
 * failure.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Services.BehaviourExecutor;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsInstaller;
using Installer.ViewModels.InstallerStages.Interfaces;

namespace Installer.ViewModels.InstallerStages;

/// <summary>
/// Runs the installation while it is displayed: the driver operation on the payload's devices, then
/// the payload's components; then displays the finish stage.
/// </summary>
public sealed class ProgressBarViewModel : BaseViewModel, IStageWithTasksAfterDisplaying, IDisposable
{
    /// <summary>
    /// Subscribed only while RunOperationAsync runs; Dispose detaches the handler.
    /// </summary>
    private readonly IInstallationStatusInformer _installationStatusInformer
        = ContainerConfig.Container.Resolve<IInstallationStatusInformer>();
    private string _statusText = string.Empty;

    public ProgressBarViewModel(ProgressBarStagePayLoad payLoad) => PayLoad = payLoad;

    public ProgressBarStagePayLoad PayLoad { get; }

    public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.Install;

    public string StatusText
    {
        get => _statusText;
        private set
        {
            _statusText = value;
            OnPropertyChanged(nameof(StatusText));
        }
    }

    public IEnumerable<Func<Task>> AfterDisplayingTasksAsync
    {
        get
        {
            // This is the only task, and DisplayStageAsync awaits it after the stage is shown.
            yield return RunOperationAsync;
        }
    }

    /// <summary>
    /// Stops showing the reported status; a stage disposed before it is displayed still runs.
    /// </summary>
    public void Dispose() => _installationStatusInformer.StatusChanged -= OnStatusChanged;

    private async Task RunOperationAsync()
    {
        // Subscribes here rather than in the constructor, so a stage that is created but never
        // displayed attaches no handler.
        _installationStatusInformer.StatusChanged += OnStatusChanged;
        try
        {
            // Devices is awaitable, and it is awaited only once the stage is displayed.
            var devices = await PayLoad.Devices;
            Logger.Message($"Running \"{PayLoad.DeviceOperationType}\" on {devices.Count} device(s).");
            var driverResult = await ContainerConfig.Container.Resolve<IBehaviourExecutor>()
                .ExecuteBehaviourAsync(devices, PayLoad.DeviceOperationType);

            // The driver result rides on this component, so it is installed and reported together
            // with the other components.
            var gfxDriverComponent = ContainerConfig.Container.Resolve<IGfxBlankComponent>().Create();
            gfxDriverComponent.ComponentResult = driverResult;
            // The driver component comes first in the list that both the installer and the finish
            // stage receive.
            var components = new List<IComponent> { gfxDriverComponent };
            components.AddRange(PayLoad.Components);
            await ContainerConfig.Container.Resolve<IComponentsInstaller>().InstallAsync(components);

            // For example, a driver result without a required reboot plus one component that
            // reports Required gives true. A component whose result is null counts as not
            // requiring a reboot.
            var operationFinishPayLoad = new OperationFinishPayLoad
            {
                DeviceOperationType = PayLoad.DeviceOperationType,
                Components = components,
                GraphicsAndOtherDevices = devices,
                RebootRequired = components.OfType<IResultDisplayable>()
                    .Any(c => c.ComponentResult?.Reboot == RebootType.Required)
            };
            // The finish stage is displayed from inside this stage's task, and the finally block
            // runs only after that display completes.
            await MainWindowViewModel.Instance.DisplayStageAsync(new OperationFinishStageViewModel(operationFinishPayLoad));
        }
        finally
        {
            Dispose();
        }
    }

    /// <summary>
    /// Details are ignored. Any status other than InstallingDrivers shows the components label.
    /// </summary>
    private void OnStatusChanged(InstallationStatus status, string[] details) =>
        StatusText = status == InstallationStatus.InstallingDrivers
            ? Lang.ProgressView_InstallingDriversLabel
            : Lang.ProgressView_InstallingComponentsLabel;
}
