namespace Installer.Core.Models.Enums;

/// <summary>
/// The start-up securers.
/// </summary>
public enum AppStartupSecurerType
{
    AppInstance,
    SafeAppLocation
}
