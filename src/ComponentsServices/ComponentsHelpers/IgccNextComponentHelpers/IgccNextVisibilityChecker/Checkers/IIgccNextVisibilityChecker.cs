/*
 * Asynchronously decides from an installer path whether IgccNext may be shown.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers;

public interface IIgccNextVisibilityChecker
{
    Task<bool> CanBeVisibleAsync(string installerPath);
}
