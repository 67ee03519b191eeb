/*
 * Holds the header, the short text and the detailed text for one consent type, so callers can
 * match creators by type.
 */
using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator.Creators;

public interface IConsentCreator
{
    ConsentType ConsentType { get; }

    string ConsentHeader { get; }

    string ConsentText { get; }

    string ConsentDetailedText { get; }
}
