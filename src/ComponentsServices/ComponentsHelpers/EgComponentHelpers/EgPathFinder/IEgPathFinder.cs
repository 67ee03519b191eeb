/*
 * Supplies, with no input, the path string used for Eg.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;

public interface IEgPathFinder
{
    string GetPath();
}
