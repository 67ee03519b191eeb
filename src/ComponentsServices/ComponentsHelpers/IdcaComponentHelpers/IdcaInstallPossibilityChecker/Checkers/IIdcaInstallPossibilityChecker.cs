/*
 * Synchronously reports whether installing Idca from the given installer path is possible.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers;

public interface IIdcaInstallPossibilityChecker
{
    bool IsPossible(string installerPath);
}
