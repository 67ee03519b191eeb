/*
 * Answers from an installer path whether the Idca component is visible.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker;

public interface IIdcaVisibilityManager
{
    bool IsIdcaComponentVisible(string installerPath);
}
