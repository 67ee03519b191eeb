/*
 * Asks each registered support assistant install checker about one installer path and leaves
 * combining the answers to the shared agreement helper. The checkers come from the constructor;
 * InstallTypePossibilityChecker implements their interface, allowing only fresh installs and
 * updates.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstallPossibilityChecker;

/// <summary>
/// The support assistant can be installed only if every registered checker agrees; an empty checker
/// list allows it.
/// </summary>
public class IdsaInstallPossibilityManager : IIdsaInstallPossibilityManager
{
    private readonly IEnumerable<IIdsaInstallPossibilityChecker> _idsaInstallPossibilityCheckers;

    public IdsaInstallPossibilityManager(IEnumerable<IIdsaInstallPossibilityChecker> idsaInstallPossibilityCheckers)
    {
        _idsaInstallPossibilityCheckers = idsaInstallPossibilityCheckers;
    }

    /// <summary>
    /// Every checker gets the same installer path; the text describing the question goes to the
    /// agreement helper with the checks.
    /// </summary>
    public bool IsIdsaInstallationPossible(string installerPath) =>
        CheckersAgreement.AllAgree(_idsaInstallPossibilityCheckers, checker => checker.IsIdsaInstallationPossible(installerPath),
            "the support assistant can be installed");
}
