/*
 * Sets run-once startup entries: asynchronously for auto-install, by operation type and stage, and
 * synchronously for an app path.
 */
using Installer.Core.Models.Enums;

namespace Installer.Services.UserInterfaceServices.Helpers;

public interface ISystemStartupConfigurator
{
    Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage, params string[] additionalParams);

    bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams);
}
