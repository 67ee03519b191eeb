/*
 * Checks device bundles asynchronously in UI mode, then exposes a status bar message and a view
 * model for failure.
 */
using Installer.Core.Models;
using Installer.ViewModels;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors;

public interface IPreInstallUiModeChecker
{
    Task StartCheckingWithUIAsync(ICollection<DeviceDataBundle> devicesToCheck);

    string UiStatusBarMessage { get; }

    BaseViewModel ViewModelOnFailure { get; }
}
