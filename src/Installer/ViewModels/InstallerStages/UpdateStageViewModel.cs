/*
 * Drives the install/update stage. It gathers installable components, describes them, chooses
 * which buttons and notices to show, and starts an install, clean-install or repair run. The
 * constructor wires the commands and sets the repair text from the payload. Three pre-display
 * tasks then run in the order yielded; the last two read the component list that the first one
 * fills. Starting builds a progress-bar payload from the supported devices and the components.
 * When the selected IIdcaComponent needs consent, the flow goes through a consent stage first.
 */
using Autofac;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Models.InstallationStages;
using Installer.Models.ServiceModels;
using Installer.Models.StageHelpers;
using Installer.MVVM.Common;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CommonInternetStatus;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.ViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.ComponentsDescriptionCreator;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentListSelector;
using Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator;
using Installer.Utilities;
using Installer.ViewModels.InstallerStages.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Installer.ViewModels.InstallerStages
{
    public class UpdateStageViewModel : BaseViewModel, IStageWithTasksBeforeDisplaying
    {
        /// <summary>
        /// Backing model for every bound flag and text. The properties below forward to it and
        /// raise change notifications.
        /// </summary>
        private readonly UpdateModel _updateInstallationStageModel;

        /// <summary>
        /// Each service is resolved from the global container when the instance is created, so the
        /// container must already be configured.
        /// </summary>
        private readonly IComponentListSelector _componentListSelector
                = ContainerConfig.Container.Resolve<IComponentListSelector>();
        private readonly IComponentLinkOpener _componentLinkOpener
                = ContainerConfig.Container.Resolve<IComponentLinkOpener>();
        private readonly IComponentsDescriptionCreator _componentsDescriptionCreator
                = ContainerConfig.Container.Resolve<IComponentsDescriptionCreator>();
        private readonly IComponentsListCreator _componentsListCreator
                = ContainerConfig.Container.Resolve<IComponentsListCreator>();
        private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker
                = ContainerConfig.Container.Resolve<IIcipConsentRegKeyChecker>();
        private readonly ICustomButtonVisibilityDefiner _customButtonVisibilityDefiner
                = ContainerConfig.Container.Resolve<ICustomButtonVisibilityDefiner>();
        private readonly ICommonInternetStatus _commonInternetStatus
                = ContainerConfig.Container.Resolve<ICommonInternetStatus>();
        private readonly IDeviceBundleCollector _deviceBundleCollector
                = ContainerConfig.Container.Resolve<IDeviceBundleCollector>();

        /// <summary>
        /// Flags about the currently installed driver. They are read by
        /// InitializeAdditionalDescription and by StartAsync.
        /// </summary>
        public readonly UpdateStagePayLoad UpdateStagePayLoad;

        /// <summary>
        /// The displayable subset of Components, bound to the UI. The command handlers pass it to
        /// the services together with the clicked item.
        /// </summary>
        public TrulyObservableCollection<IDisplayable> DisplayableComponents { get; }
            = new TrulyObservableCollection<IDisplayable>(new List<IDisplayable>());
        /// <summary>
        /// All created components, displayable or not. They go to the progress-bar payload when the
        /// install starts.
        /// </summary>
        private readonly ICollection<IComponent> Components = new List<IComponent>();

        public UpdateStageViewModel(UpdateStagePayLoad updateStagePayLoad)
        {
            UpdateStagePayLoad = updateStagePayLoad;
            _updateInstallationStageModel = new UpdateModel();

            StartCmd = new AsyncCommand(StartAsync);
            // Repair runs the same flow as Start. StartAsync picks the operation type from the
            // checkbox and the payload flags.
            RepairCmd = new AsyncCommand(StartAsync);
            CloseAppCmd = new AsyncCommand(MainWindowViewModel.Instance.CloseAppAsync);
            // Each handler passes its service the full displayable list together with the clicked
            // item.
            OpenSetupComponentLinkInBrowserCmd = new RelayCommand<IDisplayable>(
                                         (currComp) =>
                                          _componentLinkOpener.OpenComponentLink(new ComponentListInfo(DisplayableComponents, currComp)));

            SwitchCheckBoxStateCmd = new RelayCommand<IDisplayable>(
                                         (currComp) =>
                                          _componentListSelector.SwitchState(new ComponentListInfo(DisplayableComponents, currComp)));

            SwitchCheckBoxStateFromTextBlockCmd = new RelayCommand<IDisplayable>(
                                                           (currComp) =>
                                                            _componentListSelector.SwitchStateFromTextBlock(new ComponentListInfo(DisplayableComponents, currComp)));

            SwitchViewBetweenCustomAndNormalInstallationCmd = new RelayCommand(OpenCustomInstallation);
            // Runs synchronously here, unlike the pre-display tasks, because it reads only the
            // payload.
            InitializeAdditionalDescription();
        }

        public override Models.Enums.LoadingBarStepType AssignedBarStepType
            => Models.Enums.LoadingBarStepType.Install;

        public bool IsCustomInstallationButtonVisible
        {
            get => _updateInstallationStageModel.IsCustomInstallationButtonVisible;
            set
            {
                _updateInstallationStageModel.IsCustomInstallationButtonVisible = value;
                OnPropertyChanged(nameof(IsCustomInstallationButtonVisible));
            }
        }

        public bool IsSetupComponentsListVisible
        {
            get => _updateInstallationStageModel.IsSetupComponentsListVisible;
            set
            {
                _updateInstallationStageModel.IsSetupComponentsListVisible = value;
                OnPropertyChanged(nameof(IsSetupComponentsListVisible));
            }
        }

        public bool IsCleanInstallationOptionVisible
        {
            get => _updateInstallationStageModel.IsCleanInstallationOptionVisible;
            set
            {
                _updateInstallationStageModel.IsCleanInstallationOptionVisible = value;
                OnPropertyChanged(nameof(IsCleanInstallationOptionVisible));
            }
        }

        public bool IsNoInternetInfoVisible
        {
            get => _updateInstallationStageModel.IsNoInternetInfoVisible;
            set
            {
                _updateInstallationStageModel.IsNoInternetInfoVisible = value;
                OnPropertyChanged(nameof(IsNoInternetInfoVisible));
            }
        }

        public bool IsRepairBtnVisible
        {
            get => _updateInstallationStageModel.IsRepairBtnVisible;
            set
            {
                _updateInstallationStageModel.IsRepairBtnVisible = value;
                OnPropertyChanged(nameof(IsRepairBtnVisible));
            }
        }

        public string SetupComponentsListDescription
        {
            // Reads as an empty string while the model holds null.
            get => _updateInstallationStageModel.SetupComponentsListDescription ?? string.Empty;
            set
            {
                _updateInstallationStageModel.SetupComponentsListDescription = value;
                OnPropertyChanged(nameof(SetupComponentsListDescription));
            }
        }

        public string AdditionalDescription
        {
            get => _updateInstallationStageModel.AdditionalDescription ?? string.Empty;
            set
            {
                _updateInstallationStageModel.AdditionalDescription = value;
                OnPropertyChanged(nameof(AdditionalDescription));
            }
        }

        public bool IsCleanInstallChkChecked
        {
            get => _updateInstallationStageModel.IsCleanInstallChkChecked;
            set
            {
                _updateInstallationStageModel.IsCleanInstallChkChecked = value;
                OnPropertyChanged(nameof(IsCleanInstallChkChecked));
            }
        }

        public ICommand OpenSetupComponentLinkInBrowserCmd { get; }
        public ICommand SwitchCheckBoxStateCmd { get; }
        public ICommand SwitchCheckBoxStateFromTextBlockCmd { get; }
        public ICommand SwitchViewBetweenCustomAndNormalInstallationCmd { get; }

        public ICommand StartCmd { get; }
        public IAsyncCommand RepairCmd { get; private set; }
        public ICommand CloseAppCmd { get; }

        /// <summary>
        /// Yielded in dependency order. The description task and the button task both read
        /// DisplayableComponents, which InitializeExtrasAsync fills.
        /// </summary>
        public IEnumerable<System.Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                yield return InitializeExtrasAsync;
                yield return InitializeSetupComponentsListDescriptionAsync;
                yield return InitializeCustomButtonAndInternetInfoAsync;
            }
        }

        private async Task StartAsync()
        {
            // Starts as a plain install, and clean install takes precedence over repair. Example:
            // a corrupted driver with the clean checkbox ticked gives CleanInstall. The same
            // driver with the box unticked gives Repair. With neither payload flag set and the box
            // unticked, it stays Install.
            var payLoad
                = new ProgressBarStagePayLoad(_deviceBundleCollector.DisplayAndAudioDevicesSupportedByInstaller,
                                              Core.Models.Enums.DeviceOperationType.Install,
                                              Components);
            if (IsCleanInstallChkChecked)
            {
                payLoad.DeviceOperationType = Core.Models.Enums.DeviceOperationType.CleanInstall;
            }
            else if (UpdateStagePayLoad.IsTheSameDriverAlreadyInstalled || UpdateStagePayLoad.IsInstalledDriverCorrupted)
            {
                payLoad.DeviceOperationType = Core.Models.Enums.DeviceOperationType.Repair;
            }

            var progressBarViewModel = new ProgressBarViewModel(payLoad);
            try
            {
                // Only the first component that implements IIdcaComponent is considered.
                var idcaComponent = DisplayableComponents.FirstOrDefault(c => c is IIdcaComponent);

                // All four conditions must hold: the component exists, is selected, installs
                // silently, and the registry check reports no earlier consent.
                if (idcaComponent is not null
                    && idcaComponent.IsSelected
                    && idcaComponent is ISilentInstallable
                    && !_icipConsentRegKeyChecker.IsConsentAlreadyAccepted())
                {
                    // The consent stage carries the already-built progress stage. This method then
                    // returns without displaying the progress stage itself.
                    var consentStage = new ConsentStageViewModel(new ConsentStagePayLoad(Models.Enums.ConsentType.Idca,
                                                                                          isRegKeyFixed: true,
                                                                                          progressBarViewModel));

                    await MainWindowViewModel.Instance
                                             .DisplayStageAsync(consentStage)
                                             .ConfigureAwait(continueOnCapturedContext: true);
                    return;
                }

                await MainWindowViewModel.Instance.DisplayStageAsync(progressBarViewModel).ConfigureAwait(continueOnCapturedContext: true);
            }
            finally
            {
                // Runs whichever stage was displayed, and also when displaying throws.
                progressBarViewModel?.Dispose();
            }
        }

        private async Task InitializeExtrasAsync()
        {
            // Every created component is added to Components. Those that are also IDisplayable go
            // into the bound list too, in creation order.
            foreach (var component in await _componentsListCreator.CreateAsync())
            {
                Components.Add(component);

                if (component is IDisplayable displayable)
                    DisplayableComponents.Add(displayable);
            }
        }

        private async Task InitializeSetupComponentsListDescriptionAsync()
        {
            // Built on a thread-pool thread. The setter then raises its change notification on
            // whatever thread the await resumed on.
            string setupComponentsListDescription
                        = await Task.Run(()
                            => _componentsDescriptionCreator.Create(DisplayableComponents))
                                            .ConfigureAwait(continueOnCapturedContext: false);

            SetupComponentsListDescription = setupComponentsListDescription;
        }

        private void InitializeAdditionalDescription()
        {
            // Corruption is checked first, so when both flags are set the corrupted-driver text
            // wins. Either flag shows the repair button. With neither flag, nothing here is
            // changed.
            if (UpdateStagePayLoad.IsInstalledDriverCorrupted)
            {
                AdditionalDescription = Lang.CurrentDriverErrorView_DetectedSomeProblemsLabel;
                IsRepairBtnVisible = true;
            }
            else if (UpdateStagePayLoad.IsTheSameDriverAlreadyInstalled)
            {
                AdditionalDescription = Lang.TheSameDriverInstallationView_Description;
                IsRepairBtnVisible = true;
            }
        }

        private async Task InitializeCustomButtonAndInternetInfoAsync()
        {
            bool uiHasAtLeastOneOption
                = await Task.Run(() => _customButtonVisibilityDefiner.IsVisible(DisplayableComponents))
                                              .ConfigureAwait(continueOnCapturedContext: false);

            // When the definer reports no options, the clean-install option is shown at once,
            // since the custom view is the only other place that reveals it. Otherwise it stays as
            // it was until OpenCustomInstallation runs.
            if (uiHasAtLeastOneOption == false)
                IsCleanInstallationOptionVisible = true;

            IsCustomInstallationButtonVisible = uiHasAtLeastOneOption;
            // The notice shows only when offline and at least one component is either an
            // IIgccNextComponent with IsArcLiteInstaller true or an IEnduranceGamingComponent.
            // Example: offline with only other kinds of components gives false.
            IsNoInternetInfoVisible = _commonInternetStatus.IsConnected is false
                                      && DisplayableComponents.Any(c => (c is IIgccNextComponent { IsArcLiteInstaller: true })
                                                                        || c is IEnduranceGamingComponent);
        }

        /// <summary>
        /// One-way switch: it reveals the component list and the clean-install option and hides the
        /// button that triggered it. Nothing in this class switches back.
        /// </summary>
        private void OpenCustomInstallation()
        {
            IsSetupComponentsListVisible = true;
            IsCleanInstallationOptionVisible = true;
            IsCustomInstallationButtonVisible = false;
        }
    }
}
