/*
 * Builds the header, text and detailed text of a consent screen. It picks, from the registered
 * consent creators, the first whose consent type matches and copies its three strings into a new
 * ConsentModel.
 */
using Installer.Models.Enums;
using Installer.Models.ServiceModels;
using Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator.Creators;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator;

/// <summary>
/// Builds the consent model from the creator of the consent type.
/// </summary>
public class ConsentModelCreator : IConsentModelCreator
{
    private readonly IEnumerable<IConsentCreator> _consentCreators;

    public ConsentModelCreator(IEnumerable<IConsentCreator> consentCreators)
    {
        _consentCreators = consentCreators;
    }

    public ConsentModel Create(ConsentType consentType)
    {
        // First throws InvalidOperationException when no creator has this type. If several
        // creators share the type, the earliest in enumeration order wins.
        var consentCreator = _consentCreators.First(creator => creator.ConsentType == consentType);

        return new ConsentModel
        {
            Header = consentCreator.ConsentHeader,
            Text = consentCreator.ConsentText,
            DetailedText = consentCreator.ConsentDetailedText
        };
    }
}
