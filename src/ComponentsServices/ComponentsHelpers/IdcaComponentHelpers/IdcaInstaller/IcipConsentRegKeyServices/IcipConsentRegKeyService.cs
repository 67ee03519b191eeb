using Installer.Core.Utilities.Logging;
using Microsoft.Win32;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller.IcipConsentRegKeyServices;

/// <summary>
/// Keeps the improvement program consent in one registry DWORD value: 1 accepted, 0 declined.
/// Reading and writing it are the only registry access of the add-on services.
/// </summary>
public class IcipConsentRegKeyService : IIcipConsentRegKeyChecker, IIcipConsentRegKeySetter
{
    private const string ConsentKeyPath = @"SOFTWARE\GraphicsSoftware\ImprovementProgram";
    private const string ConsentValueName = "Consent";
    private const int ConsentAccepted = 1;
    private const int ConsentDeclined = 0;

    /// <summary>
    /// A missing key or value, or one that cannot be read, is not an accepted consent.
    /// </summary>
    public bool IsConsentAlreadyAccepted()
    {
        try
        {
            using RegistryKey? consentKey = Registry.LocalMachine.OpenSubKey(ConsentKeyPath);

            return consentKey?.GetValue(ConsentValueName) is ConsentAccepted;
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while reading the improvement program consent.");
        }

        return false;
    }

    public bool AcceptConsent() => SetConsent(ConsentAccepted);

    public bool DeclineConsent() => SetConsent(ConsentDeclined);

    private static bool SetConsent(int consent)
    {
        try
        {
            using RegistryKey consentKey = Registry.LocalMachine.CreateSubKey(ConsentKeyPath);
            consentKey.SetValue(ConsentValueName, consent, RegistryValueKind.DWord);

            return true;
        }
        catch (Exception e)
        {
            Logger.Exception(e, $"Something went wrong while writing the improvement program consent {consent}.");
        }

        return false;
    }
}
