/*
 * Asynchronously reports whether installing Eg from the given installer path is possible.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers;

public interface IEgInstallPossibilityChecker
{
    Task<bool> IsPossibleAsync(string installerPath);
}
