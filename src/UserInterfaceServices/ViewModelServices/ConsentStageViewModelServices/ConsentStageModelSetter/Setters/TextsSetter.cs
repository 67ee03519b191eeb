/*
 * Setter with setting order 1 that copies the header, consent text and detailed text of the
 * model's consent type onto the consent stage model.
 */
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;

/// <summary>
/// Fills the header and texts from the consent of the model's type.
/// </summary>
public class TextsSetter : ISetter
{
    private readonly IConsentModelCreator _consentModelCreator;

    public TextsSetter(IConsentModelCreator consentModelCreator)
    {
        _consentModelCreator = consentModelCreator;
    }

    public int SettingOrder => 1;

    public void Set(ConsentStageModel consentStageModel)
    {
        // If Create throws because no consent creator matches, none of the three texts below is
        // assigned.
        var consentModel = _consentModelCreator.Create(consentStageModel.ConsentType);
        consentStageModel.Header = consentModel.Header;
        consentStageModel.ConsentText = consentModel.Text;
        // The details button setter reads this value to decide whether the button shows.
        consentStageModel.ConsentDetailedText = consentModel.DetailedText;
    }
}
