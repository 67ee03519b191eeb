/*
 * Answers from an installer path whether the Idsa component is visible.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;

public interface IIdsaVisibilityManager
{
    bool IsIdsaComponentVisible(string installerPath);
}
