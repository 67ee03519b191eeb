/*
 * Asynchronously chooses the next view model to show once the terms are agreed.
 */
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector;

public interface IAfterTermsAgreeViewSelector
{
    Task<BaseViewModel> SelectViewAfterTermsAgreementAsync();
}
