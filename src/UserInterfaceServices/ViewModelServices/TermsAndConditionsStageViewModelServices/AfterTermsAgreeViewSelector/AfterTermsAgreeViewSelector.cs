/*
 * Chooses the view that follows acceptance of the terms: the update view in most cases, or a
 * consent view placed in front of it for a new installation. The consent view receives the update
 * view model inside its payload, so the update stage can follow it. Any exception produces an
 * error view with the unknown-error type.
 */
using Installer.Core.Utilities.Logging;
using Installer.Core.Models.Enums;
using Installer.Services.ComponentsServices.ComponentsCollector;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;
using Installer.Models.InstallationStages;
using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.TermsAndConditionsStageViewModelServices.AfterTermsAgreeViewSelector;

public class AfterTermsAgreeViewSelector : IAfterTermsAgreeViewSelector
{
    private readonly IComponentsCollector _componentsCollector;
    private readonly IIcipConsentRegKeyChecker _icipConsentRegKeyChecker;
    private readonly IScenarioPreDefiner _scenarioPreDefiner;

    public AfterTermsAgreeViewSelector(
        IComponentsCollector componentsCollector,
        IIcipConsentRegKeyChecker icipConsentRegKeyChecker,
        IScenarioPreDefiner scenarioPreDefiner)
    {
        _componentsCollector = componentsCollector;
        _icipConsentRegKeyChecker = icipConsentRegKeyChecker;
        _scenarioPreDefiner = scenarioPreDefiner;
    }


    public async Task<BaseViewModel> SelectViewAfterTermsAgreementAsync()
    {
        try
        {
            // Created first because both the direct path and the consent path use it, the latter
            // wrapped inside the consent payload.
            var updateViewModel = new UpdateStageViewModel(new UpdateStagePayLoad
            {
                IsInstalledDriverCorrupted = false,
                IsTheSameDriverAlreadyInstalled = false
            });

            // Any scenario other than a new installation skips the consent check entirely.
            if (await _scenarioPreDefiner.GetPotentialScenarioAsync() != DeviceOperationType.NewInstallation)
            {
                return updateViewModel;
            }


            // AvailableExtras is awaited before searching; the as-cast after FirstOrDefault gives
            // null when no IDCA component is present.
            var extras = await _componentsCollector.AvailableExtras;
            var idcaComponent = extras.FirstOrDefault(c => c is IIdcaComponent) as IIdcaComponent;

            // Special case: if the consent text is not accepted,
            // we should move to consent view and wait user decision
            if (idcaComponent != null &&
                !_icipConsentRegKeyChecker.IsConsentAlreadyAccepted() &&
                idcaComponent.CanDisplayOnUi())
            {
                // Example: a new installation with a displayable IDCA extra and consent not yet
                // accepted gives this view; had consent been accepted, the update view would be
                // returned directly.
                return new ConsentStageViewModel(
                    new ConsentStagePayLoad(ConsentType.Idca, isUninstallation: false, updateViewModel));
            }

            return updateViewModel;
        }
        catch (Exception exception)
        {
            Logger.Exception(exception, "Something went wrong while selecting view after terms agreement.");
        }

        return new ErrorStageViewModel(HandledExceptionType.UnknownError);
    }
}
