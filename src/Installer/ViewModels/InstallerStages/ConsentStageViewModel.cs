/*
 * Builds a consent model from the payload's consent type, passes it to the resolved model setter,
 * and exposes its texts along with accept, decline and details commands. Accept and decline share
 * one path. It logs the choice and stores it through the registry-key setter. When the next stage
 * is a progress stage, it sets IsSelected on that stage's IIdcaComponent components to match. It
 * then displays the payload's next stage through the main window. The details command only flips
 * local visibility state.
 */
using System.Windows.Input;
using Autofac;
using Installer.Core.Utilities.Logging;
using Installer.Models.Enums;
using Installer.Models.InstallationStages;
using Installer.MVVM.Common;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.Idca;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter;

namespace Installer.ViewModels.InstallerStages;

/// <summary>
/// Asks for a consent; accepting or declining stores the choice, selects or clears the add-on that
/// needs it, and displays the stage the payload carries.
/// </summary>
public class ConsentStageViewModel : BaseViewModel
{
    private readonly ConsentStagePayLoad _consentStagePayLoad;
    private readonly ConsentStageModel _consentStageModel;
    /// <summary>
    /// Resolved from the container once, when the view model is created.
    /// </summary>
    private readonly IIcipConsentRegKeySetter _icipConsentRegKeySetter
        = ContainerConfig.Container.Resolve<IIcipConsentRegKeySetter>();
    private bool _isDetailedTextVisible;

    public ConsentStageViewModel(ConsentStagePayLoad consentStagePayLoad)
    {
        _consentStagePayLoad = consentStagePayLoad;
        _consentStageModel = new ConsentStageModel(consentStagePayLoad.ConsentType);
        // The model is handed to the resolved setter here, before any property reads it. Header
        // and the text properties below all read this same instance.
        ContainerConfig.Container.Resolve<IConsentStageModelSetter>().Set(_consentStageModel);

        AcceptCmd = new AsyncCommand(() => ChooseAsync(accepted: true));
        DeclineCmd = new AsyncCommand(() => ChooseAsync(accepted: false));
        // Flips between shown and hidden on each run. Because the setter is private, only this
        // command changes the value.
        ShowDetailsCmd = new RelayCommand(() => IsDetailedTextVisible = !IsDetailedTextVisible);
    }

    public override LoadingBarStepType AssignedBarStepType => LoadingBarStepType.PreInstall;

    public string Header => _consentStageModel.Header;

    public string ConsentText => _consentStageModel.ConsentText;

    public string ConsentDetailedText => _consentStageModel.ConsentDetailedText;

    public bool IsDetailsBtnVisible => _consentStageModel.IsDetailsBtnVisible;

    public bool IsDetailedTextVisible
    {
        get => _isDetailedTextVisible;
        private set
        {
            _isDetailedTextVisible = value;
            OnPropertyChanged(nameof(IsDetailedTextVisible));
        }
    }

    public ICommand AcceptCmd { get; }

    public ICommand DeclineCmd { get; }

    public ICommand ShowDetailsCmd { get; }

    private async Task ChooseAsync(bool accepted)
    {
        Logger.Message($"User {(accepted ? "accepted" : "declined")} the \"{_consentStagePayLoad.ConsentType}\" consent.");
        // A failed store is only logged. The flow continues and the next stage is still displayed.
        var isChoiceStored = accepted ? _icipConsentRegKeySetter.AcceptConsent() : _icipConsentRegKeySetter.DeclineConsent();
        if (!isChoiceStored)
        {
            Logger.Error("The consent choice could not be stored.");
        }

        // The update stage selects the add-on from the stored choice when it builds its list; the
        // progress stage already holds the list.
        if (_consentStagePayLoad.NextStage is ProgressBarViewModel progressBarViewModel)
        {
            // Only components that implement IIdcaComponent are changed; the other components in
            // the list keep their selection.
            foreach (var idcaComponent in progressBarViewModel.PayLoad.Components.OfType<IIdcaComponent>())
            {
                idcaComponent.IsSelected = accepted;
            }
        }

        // Displays the next stage whether or not the choice was stored.
        await MainWindowViewModel.Instance.DisplayStageAsync(_consentStagePayLoad.NextStage);
    }
}
