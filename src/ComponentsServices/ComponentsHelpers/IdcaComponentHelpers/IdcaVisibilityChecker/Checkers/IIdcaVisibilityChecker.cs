/*
 * Decides from an installer path whether the Idca component may be shown.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker.Checkers;

public interface IIdcaVisibilityChecker
{
    bool CanBeVisible(string installerPath);
}
