/*
 * Asynchronously answers, for a given installer path, whether Eg installation is possible.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;

public interface IEgInstallPossibilityManager
{
    Task<bool> IsPossibleAsync(string installerPath);
}
