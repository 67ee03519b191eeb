using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;

/// <summary>
/// The support assistant is listed only if every registered checker agrees; an empty checker list
/// allows it.
/// </summary>
public class IdsaVisibilityManager : IIdsaVisibilityManager
{
    private readonly IEnumerable<IIdsaVisibilityChecker> _idsaVisibilityCheckers;

    public IdsaVisibilityManager(IEnumerable<IIdsaVisibilityChecker> idsaVisibilityCheckers)
    {
        _idsaVisibilityCheckers = idsaVisibilityCheckers;
    }

    public bool IsIdsaComponentVisible(string installerPath)
    {
        try
        {
            // The first checker that says no stops the rest from running.
            return _idsaVisibilityCheckers.All(checker => checker.IsIdsaVisible(installerPath));
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while checking if the support assistant can be listed.");
        }

        // An exception in any checker says no.
        return false;
    }
}
