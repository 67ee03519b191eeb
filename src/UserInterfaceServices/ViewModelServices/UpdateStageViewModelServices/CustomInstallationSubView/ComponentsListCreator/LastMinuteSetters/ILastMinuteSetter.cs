using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices.CustomInstallationSubView.ComponentsListCreator.LastMinuteSetters;

/// <summary>
/// Runs after the list has been built and before it is sorted, for final changes.
/// </summary>
public interface ILastMinuteSetter
{
    ICollection<IComponent> Set(ICollection<IComponent> components);
}
