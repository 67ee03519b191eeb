/*
 * Asynchronously answers whether IgccNext can be installed from one installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker;

public interface IIgccNextInstallPossibilityManager
{
    Task<bool> IsPossibleAsync(string installerPath);
}
