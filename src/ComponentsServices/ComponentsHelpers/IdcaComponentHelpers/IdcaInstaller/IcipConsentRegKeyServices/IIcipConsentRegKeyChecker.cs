/*
 * Reports, with no input, whether the Icip consent is already accepted.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

public interface IIcipConsentRegKeyChecker
{
    bool IsConsentAlreadyAccepted();
}
