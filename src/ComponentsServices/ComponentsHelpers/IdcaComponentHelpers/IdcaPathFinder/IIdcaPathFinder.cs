/*
 * Supplies, with no input, the path string used for the Idca component.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;

public interface IIdcaPathFinder
{
    string GetIdcaComponentPath();
}
