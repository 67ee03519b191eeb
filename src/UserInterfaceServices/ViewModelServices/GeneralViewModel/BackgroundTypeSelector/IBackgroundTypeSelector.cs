/*
 * Asynchronously chooses the background type value for the general view model.
 */
using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.BackgroundTypeSelector;

public interface IBackgroundTypeSelector
{
    Task<BackgroundType> SelectAsync();
}
