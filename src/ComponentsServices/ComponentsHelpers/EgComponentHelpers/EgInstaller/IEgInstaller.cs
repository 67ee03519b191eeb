/*
 * Installs Eg asynchronously from an installer path and returns the operation result.
 */
using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller;

public interface IEgInstaller
{
    Task<IOperationResult> InstallAsync(string installerPath);
}
