/*
 * Asynchronously performs the auto-reboot step and returns a flag.
 */
namespace Installer.Services.UserInterfaceServices.ViewModelServices.OperationFinishStageViewModelServices.Helpers;

public interface IAutoRebootDefiner
{
    Task<bool> ExecuteAutoRebootAsync();
}
