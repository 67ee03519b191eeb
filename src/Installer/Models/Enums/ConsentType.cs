namespace Installer.Models.Enums;

/// <summary>
/// Consents the consent stage asks for.
/// </summary>
public enum ConsentType
{
    Idca
}
