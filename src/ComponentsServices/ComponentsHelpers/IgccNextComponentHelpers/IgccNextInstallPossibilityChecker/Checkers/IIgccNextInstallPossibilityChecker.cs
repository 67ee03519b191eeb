/*
 * Asynchronously reports whether IgccNext installation is possible from the given installer path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;

public interface IIgccNextInstallPossibilityChecker
{
    Task<bool> IsPossibleAsync(string installerPath);
}
