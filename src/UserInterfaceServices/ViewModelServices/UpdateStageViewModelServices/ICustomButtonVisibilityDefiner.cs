/*
 * Decides from displayable components whether the custom button is shown; it accepts any
 * enumerable, not only a collection.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.GeneralInterfaces;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.UpdateStageViewModelServices;

public interface ICustomButtonVisibilityDefiner
{
    bool IsVisible(IEnumerable<IDisplayable> displayableComponents);
}
