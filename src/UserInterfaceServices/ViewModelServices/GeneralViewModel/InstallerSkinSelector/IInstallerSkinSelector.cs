/*
 * Asynchronously chooses the installer skin model for the general view model.
 */
using Installer.Models.ServiceModels;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.InstallerSkinSelector;

public interface IInstallerSkinSelector
{
    Task<InstallerSkinModel> SelectAsync();
}
