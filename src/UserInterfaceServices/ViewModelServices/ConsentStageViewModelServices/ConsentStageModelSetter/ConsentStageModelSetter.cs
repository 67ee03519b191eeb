using Installer.Core.Utilities.Logging;
using Installer.Models.InstallationStages;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter.Setters;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentStageModelSetter;

/// <summary>
/// Runs the setters in their setting order, then the details button setter, which reads what they
/// set.
/// </summary>
public class ConsentStageModelSetter : IConsentStageModelSetter
{
    private readonly IEnumerable<ISetter> _setters;
    private readonly IDetailsBtnSetter _detailsBtnSetter;

    public ConsentStageModelSetter(IEnumerable<ISetter> setters, IDetailsBtnSetter detailsBtnSetter)
    {
        _setters = setters;
        _detailsBtnSetter = detailsBtnSetter;
    }

    /// <summary>
    /// An exception is logged; the model keeps what was set before it.
    /// </summary>
    public void Set(ConsentStageModel consentStageModel)
    {
        try
        {
            foreach (var setter in _setters.OrderBy(s => s.SettingOrder))
            {
                setter.Set(consentStageModel);
            }

            _detailsBtnSetter.Set(consentStageModel);
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while setting the consent stage.");
        }
    }
}
