/*
 * Builds a consent model for the requested consent type in one synchronous call.
 */
using Installer.Models.Enums;
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.ConsentStageViewModelServices.ConsentModelCreator;

public interface IConsentModelCreator
{
    ConsentModel Create(ConsentType consentType);
}
