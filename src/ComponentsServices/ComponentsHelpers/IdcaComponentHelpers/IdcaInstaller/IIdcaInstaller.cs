/*
 * Installs Idca synchronously from an installer path and returns an operation result.
 */
using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller;

public interface IIdcaInstaller
{
    IOperationResult Install(string installerPath);
}
