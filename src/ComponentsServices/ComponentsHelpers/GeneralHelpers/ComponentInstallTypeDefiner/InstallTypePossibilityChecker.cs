using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.ComponentInstallTypeDefiner;

/// <summary>
/// The install possibility check shared by the versioned add-ons: an add-on is installed fresh or
/// as an update, never over the same or a newer version.
/// </summary>
public class InstallTypePossibilityChecker :
    IIdsaInstallPossibilityChecker, IIdcaInstallPossibilityChecker, IIgccNextInstallPossibilityChecker
{
    private readonly IComponentInstallTypeDefiner _componentInstallTypeDefiner;

    public InstallTypePossibilityChecker(IComponentInstallTypeDefiner componentInstallTypeDefiner)
    {
        _componentInstallTypeDefiner = componentInstallTypeDefiner;
    }

    public bool IsPossible(string installerPath) =>
        _componentInstallTypeDefiner.IsFreshInstall(installerPath) || _componentInstallTypeDefiner.IsUpdate(installerPath);

    public bool IsIdsaInstallationPossible(string installerPath) => IsPossible(installerPath);

    public Task<bool> IsPossibleAsync(string installerPath) => Task.Run(() => IsPossible(installerPath));
}
