/*
 * Classifies an installer path as a fresh install, an update, an equal version or a downgrade
 * through four flag queries.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

public interface IComponentInstallTypeDefiner
{
    bool IsFreshInstall(string installerPath);

    bool IsUpdate(string installerPath);

    bool IsEqual(string installerPath);

    bool IsDowngrade(string installerPath);
}
