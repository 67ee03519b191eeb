/*
 * Asynchronously returns the likely device operation type for this run.
 */
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ScenarioPreDefiner;

public interface IScenarioPreDefiner
{
    Task<DeviceOperationType> GetPotentialScenarioAsync();
}
