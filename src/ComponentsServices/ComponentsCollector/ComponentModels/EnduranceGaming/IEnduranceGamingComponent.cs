using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.EnduranceGaming;

/// <summary>
/// The endurance gaming add-on, listed in the control center's group right after the support
/// assistant.
/// </summary>
public interface IEnduranceGamingComponent : ISilentInstallable, IDisplayable
{
    int? IDisplayable.DisplaySequence => 3;

    bool IDisplayable.CanDisplayOnUi() => true;
}
