/*
 * Answers synchronously whether Idsa can be installed from one installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker;

public interface IIdsaInstallPossibilityManager
{
    bool IsIdsaInstallationPossible(string installerPath);
}
