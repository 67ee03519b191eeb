/*
 * Gives a synchronous answer, as a single flag, on whether Idca can be installed from an installer
 * path.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker;

public interface IIdcaInstallPossibilityManager
{
    bool IsPossible(string installerPath);
}
