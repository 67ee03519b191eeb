/*
 * Tells from an installer path whether it is an ArcLite installer.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextTypeDefiner;

public interface IIgccNextTypeDefiner
{
    bool IsArcLiteInstaller(string installerPath);
}
