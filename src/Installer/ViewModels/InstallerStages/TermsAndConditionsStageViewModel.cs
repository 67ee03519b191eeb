/*
 * Shows the terms-agreement step of the installer and decides which stage comes next. Agreeing
 * logs the acceptance. It then displays the stage passed to the constructor, or, when none was
 * given, asks the resolved selector for the next stage. Declining logs it and closes the app
 * through the main window's view model. Both commands are built in the parameterless constructor,
 * which the other constructor chains to before it stores its stage.
 */
using Autofac;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.MVVM.Common;
using Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector;
using Installer.Utilities;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Installer.ViewModels.InstallerStages
{
    public class TermsAndConditionsStageViewModel : BaseViewModel
    {
        /// <summary>
        /// Stage to show after agreement. It stays null when the object is built with the
        /// parameterless constructor, which leaves the choice to the selector.
        /// </summary>
        private readonly BaseViewModel _preferableViewAfterAgreement;
        private readonly IAfterTermsAgreeViewSelector _afterTermsAgreeViewSelector
                = ContainerConfig.Container.Resolve<IAfterTermsAgreeViewSelector>();

        private string _agreementText;

        private bool _isPerfGroupChbChecked;
        private bool _isPerfGroupChbVisible;

        public override Models.Enums.LoadingBarStepType AssignedBarStepType 
            => Models.Enums.LoadingBarStepType.PreInstall;

        public TermsAndConditionsStageViewModel(BaseViewModel preferableView) 
            : this() => _preferableViewAfterAgreement = preferableView;

        public TermsAndConditionsStageViewModel()
        {
            CloseAppCmd = new AsyncCommand(CloseAppAsync);
            AgreeTermsCmd = new AsyncCommand(AgreeToTermsAsync);

            // The checkbox starts ticked. Its visibility flag is never set here, so it keeps the
            // default false.
            IsPerfGroupChbChecked = true;
        }

        public string AgreementText
        {
            // Falls back to the localized default text until a value is set. Setting null later
            // brings the default back.
            get => _agreementText ?? Lang.StartView_TermsAndConditionsTextLabel;
            set
            {
                _agreementText = value;
                OnPropertyChanged(nameof(AgreementText));
            }
        }

        public bool IsPerfGroupChbChecked
        {
            get => _isPerfGroupChbChecked;
            set
            {
                _isPerfGroupChbChecked = value;
                OnPropertyChanged(nameof(IsPerfGroupChbChecked));
            }
        }

        public bool IsPerfGroupChbVisible
        {
            get => _isPerfGroupChbVisible;
            set
            {
                _isPerfGroupChbVisible = value;
                OnPropertyChanged(nameof(IsPerfGroupChbVisible));
            }
        }

        public ICommand CloseAppCmd { get; }
        public IAsyncCommand AgreeTermsCmd { get; }

        private async Task CloseAppAsync()
        {
            Logger.Message("User did not \"Intel Software License Agreement\".");
            await MainWindowViewModel.Instance.CloseAppAsync();
        }

        private async Task AgreeToTermsAsync()
        {
            Logger.Message("User accepted \"Intel Software License Agreement\".");

            // An uninstall stage and any other non-null stage are displayed the same way. Only a
            // null stage goes to the selector.
            if (_preferableViewAfterAgreement is UninstallStageViewModel)
                await MainWindowViewModel.Instance.DisplayStageAsync(_preferableViewAfterAgreement);

            else if (_preferableViewAfterAgreement is not null)
                await MainWindowViewModel.Instance.DisplayStageAsync(_preferableViewAfterAgreement);

            else
            {
                // The selector is resolved at construction but consulted only here, when no stage
                // was supplied. With ConfigureAwait(false), the display call that follows is not
                // marshalled back to the original context.
                var viewAfterTermsConfirmed = await _afterTermsAgreeViewSelector.SelectViewAfterTermsAgreementAsync()
                                                                                .ConfigureAwait(continueOnCapturedContext: false);
                await MainWindowViewModel.Instance.DisplayStageAsync(viewAfterTermsConfirmed);
            }
        }
    }
}
