/*
 * Lets the user pick which detected devices to uninstall drivers from, then hands the work to a
 * progress-bar stage. The devices come in through the constructor and sit in an observable
 * collection; changes to it re-evaluate whether the uninstall command can run. Before the stage is
 * displayed, its single pre-display task sets the layout from the device count: none shows an
 * error stage, one shows a fixed message, and more show the selection list. Uninstalling passes
 * the progress-bar stage a lazy async value that builds the device list.
 */
using Autofac;
using Installer.Core.Models;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.Models.StageHelpers;
using Installer.MVVM.Common;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Installer.ViewModels.InstallerStages
{
    public class UninstallStageViewModel : BaseViewModel, IStageWithTasksBeforeDisplaying
    {
        /// <summary>
        /// Backing store for the bound flags and description. The properties below read and write
        /// through it and raise change notifications.
        /// </summary>
        private readonly UninstallModel _uninstallModel;

        public override LoadingBarStepType AssignedBarStepType
            => LoadingBarStepType.PreInstall;

        public UninstallStageViewModel(ICollection<DeviceToUninstall> devicesToUninstall)
        {
            _uninstallModel = new UninstallModel();
            AvailableDevicesToUninstall = new TrulyObservableCollection<DeviceToUninstall>(devicesToUninstall);

            SwitchSpecificDeviceToUninstallCheckboxCmd = new RelayCommand<DeviceToUninstall>(SwitchSpecificDeviceToUninstallCheckbox);
            // Uninstall is enabled only while CanUninstallDrivers finds at least one selected
            // device.
            UninstallDriverCmd = new AsyncCommand(UninstallDriversAsync, CanUninstallDrivers);
            // A device's checkbox changes the collection, and with it whether uninstall can run.
            AvailableDevicesToUninstall.CollectionChanged += (_, _) => UninstallDriverCmd.OnCanExecuteChanged();
            // The method group is taken from the shared main window instance, so that instance
            // must already exist when this stage is constructed.
            CloseAppCmd = new AsyncCommand(MainWindowViewModel.Instance.CloseAppAsync);
        }

        public IRelayCommand<DeviceToUninstall> SwitchSpecificDeviceToUninstallCheckboxCmd { get; private set; }
        public IAsyncCommand UninstallDriverCmd { get; private set; }
        public IAsyncCommand CloseAppCmd { get; private set; }

        public string UninstallDescription
        {
            // Reads as an empty string while the model holds null, so the binding never receives
            // null.
            get => _uninstallModel.UninstallDescription ?? string.Empty;
            set
            {
                _uninstallModel.UninstallDescription = value;
                OnPropertyChanged(nameof(UninstallDescription));
            }
        }

        public bool IsUninstallMessageVisible
        {
            get => _uninstallModel.IsUninstallMessageVisible;
            set
            {
                _uninstallModel.IsUninstallMessageVisible = value;
                OnPropertyChanged(nameof(IsUninstallMessageVisible));
            }
        }

        public bool IsSelectionOfDevicesVisible
        {
            get => _uninstallModel.IsSelectionOfDevicesVisible;
            set
            {
                _uninstallModel.IsSelectionOfDevicesVisible = value;
                OnPropertyChanged(nameof(IsSelectionOfDevicesVisible));
            }
        }

        public TrulyObservableCollection<DeviceToUninstall> AvailableDevicesToUninstall { get; }

        /// <summary>
        /// Iterator that yields a single task, SetUninstallModelAsync, for the caller to run before
        /// this stage is shown.
        /// </summary>
        public IEnumerable<Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                yield return SetUninstallModelAsync;
            }
        }

        /// <summary>
        /// Flips the device's IsSelected flag. A null argument would throw here.
        /// </summary>
        private static void SwitchSpecificDeviceToUninstallCheckbox(DeviceToUninstall deviceToUninstall)
            => deviceToUninstall.IsSelected = !deviceToUninstall.IsSelected;

        private async Task UninstallDriversAsync()
        {
            // The list is wrapped in a lazy async value and handed to the progress stage unbuilt.
            // Its factory reads the selection when it is evaluated, not when this method runs.
            var devicesToUninstall = new AsyncLazy<ICollection<DeviceDataBundle>>(
                async () =>
                {
                    var devices = new List<DeviceDataBundle>();

                    List<DeviceDataBundle> selectedDevicesToUninstall
                        = AvailableDevicesToUninstall.Where(dev => dev.IsSelected)
                                                     .Select(dev => dev.DeviceData)
                                                     .ToList();

                    // Audio devices that the collector reports as supported and with the driver in
                    // use are added after the selection, whether or not they were ticked. Example:
                    // two selected devices plus one such audio device give three entries. A device
                    // found in both sets appears twice.
                    var audioDevicesWithDriverInUse
                        = await ContainerConfig.Container
                                               .Resolve<IDeviceBundleCollector>()
                                               .AudioDevicesSupportedByInstallerWithDriverInUse;

                    devices.AddRange(selectedDevicesToUninstall);
                    devices.AddRange(audioDevicesWithDriverInUse);

                    return devices;
                });

            // The progress-bar view model is constructed on a thread-pool thread. Because of
            // ConfigureAwait(false), the display call below is not marshalled back to the original
            // context.
            var progressBarViewModel = await Task.Run(()
                => new ProgressBarViewModel(new ProgressBarStagePayLoad(devicesToUninstall,
                                                                        DeviceOperationType.Uninstall)))
                                                                        .ConfigureAwait(continueOnCapturedContext: false);

            await MainWindowViewModel.Instance.DisplayStageAsync(progressBarViewModel);
        }

        /// <summary>
        /// Any returns false on an empty collection, so with no devices the command stays disabled.
        /// </summary>
        private bool CanUninstallDrivers()
            => AvailableDevicesToUninstall.Any(dev => dev.IsSelected);

        private async Task SetUninstallModelAsync()
        {
            try
            {
                // No devices: an error stage is displayed in place of this one and the model is
                // left untouched.
                if (AvailableDevicesToUninstall.Count is 0)
                {
                    await MainWindowViewModel.Instance
                                             .DisplayStageAsync(new ErrorStageViewModel(HandledExceptionType.NeitherSupportedDevicePresentNorDriverUsedByInstaller))
                                             .ConfigureAwait(continueOnCapturedContext: true);
                    return;
                }

                // Exactly one device: the forced-uninstall message is shown and the selection list
                // is not made visible. Whether uninstall is enabled still depends on that device's
                // own IsSelected value.
                if (AvailableDevicesToUninstall.Count is 1)
                {
                    _uninstallModel.IsUninstallMessageVisible = true;
                    _uninstallModel.UninstallDescription = Lang.UninstallView_ForcedDriverUninstallLabel;
                    return;
                }

                // Two or more devices: the selection list is shown and the message hidden.
                _uninstallModel.IsSelectionOfDevicesVisible = true;
                _uninstallModel.IsUninstallMessageVisible = false;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the task completes normally for its
                // caller, keeping whatever flags were already set.
                Logger.Exception(ex, message: "Something went wrong while setting uninstall stage model.");
            }
        }
    }
}
