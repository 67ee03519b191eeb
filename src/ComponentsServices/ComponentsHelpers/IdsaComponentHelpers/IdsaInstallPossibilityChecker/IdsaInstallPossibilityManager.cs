using Installer.Core.Utilities.Logging;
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

    public bool IsIdsaInstallationPossible(string installerPath)
    {
        try
        {
            // The first checker that says no stops the rest from running.
            return _idsaInstallPossibilityCheckers.All(checker => checker.IsIdsaInstallationPossible(installerPath));
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while checking if the support assistant can be installed.");
        }

        // An exception in any checker says no.
        return false;
    }
}
