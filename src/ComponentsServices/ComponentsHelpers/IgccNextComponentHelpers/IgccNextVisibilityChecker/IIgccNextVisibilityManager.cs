/*
 * Asynchronously answers from an installer path whether IgccNext can be visible.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker;

public interface IIgccNextVisibilityManager
{
    Task<bool> CanBeVisibleAsync(string installerPath);
}
