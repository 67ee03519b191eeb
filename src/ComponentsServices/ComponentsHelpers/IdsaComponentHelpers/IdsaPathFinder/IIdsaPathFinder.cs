/*
 * Supplies, with no input, the path string used for the Idsa component.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;

public interface IIdsaPathFinder
{
    string GetIdsaComponentPath();
}
