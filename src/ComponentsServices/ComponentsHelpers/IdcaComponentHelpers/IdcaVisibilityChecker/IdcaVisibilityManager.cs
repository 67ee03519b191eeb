using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaVisibilityChecker;

/// <summary>
/// The improvement program is listed only if every registered checker agrees; an empty checker list
/// allows it.
/// </summary>
public class IdcaVisibilityManager : IIdcaVisibilityManager
{
    private readonly IEnumerable<IIdcaVisibilityChecker> _idcaVisibilityCheckers;

    public IdcaVisibilityManager(IEnumerable<IIdcaVisibilityChecker> idcaVisibilityCheckers)
    {
        _idcaVisibilityCheckers = idcaVisibilityCheckers;
    }

    public bool IsIdcaComponentVisible(string installerPath)
    {
        try
        {
            // The first checker that says no stops the rest from running.
            return _idcaVisibilityCheckers.All(checker => checker.CanBeVisible(installerPath));
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while checking if the improvement program can be listed.");
        }

        // An exception in any checker says no.
        return false;
    }
}
