/*
 * Supplies, with no input, the path string used for IgccNext.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;

public interface IIgccNextPathFinder
{
    string GetPath();
}
