/*
 * Installs Idsa synchronously from an installer path and returns an operation result.
 */
using Installer.Core.Models.Results;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstaller;

public interface IIdsaInstaller
{
    IOperationResult Install(string installerPath);
}
