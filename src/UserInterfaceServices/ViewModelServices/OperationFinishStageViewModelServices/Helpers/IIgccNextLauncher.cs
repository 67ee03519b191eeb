/*
 * Launches an IgccNext component, is told whether this happens after a reboot, and returns a
 * success flag.
 */
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.IgccNext;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public interface IIgccNextLauncher
{
    bool Launch(IIgccNextComponent igccNextComponent, bool afterReboot);
}
