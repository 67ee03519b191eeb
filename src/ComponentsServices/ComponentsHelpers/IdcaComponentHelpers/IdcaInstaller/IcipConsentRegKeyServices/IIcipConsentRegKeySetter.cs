/*
 * Records the Icip consent as accepted or declined, and each call returns a success flag.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

public interface IIcipConsentRegKeySetter
{
    bool AcceptConsent();

    bool DeclineConsent();
}
