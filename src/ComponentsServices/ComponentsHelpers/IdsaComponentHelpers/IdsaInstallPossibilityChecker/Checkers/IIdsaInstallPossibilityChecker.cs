/*
 * Synchronously reports whether Idsa installation is possible from the given installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers;

public interface IIdsaInstallPossibilityChecker
{
    bool IsIdsaInstallationPossible(string installerPath);
}
