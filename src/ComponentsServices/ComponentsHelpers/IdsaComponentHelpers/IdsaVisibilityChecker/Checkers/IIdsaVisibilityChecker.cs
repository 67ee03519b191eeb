/*
 * Decides from an installer path whether the Idsa component may be shown.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker.Checkers;

public interface IIdsaVisibilityChecker
{
    bool IsIdsaVisible(string installerPath);
}
