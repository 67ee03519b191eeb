using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstallPossibilityChecker;

/// <summary>
/// The improvement program can be installed only if every registered checker agrees; an empty
/// checker list allows it.
/// </summary>
public class IdcaInstallPossibilityManager : IIdcaInstallPossibilityManager
{
    private readonly IEnumerable<IIdcaInstallPossibilityChecker> _idcaInstallPossibilityCheckers;

    public IdcaInstallPossibilityManager(IEnumerable<IIdcaInstallPossibilityChecker> idcaInstallPossibilityCheckers)
    {
        _idcaInstallPossibilityCheckers = idcaInstallPossibilityCheckers;
    }

    public bool IsPossible(string installerPath)
    {
        try
        {
            // The first checker that says no stops the rest from running.
            return _idcaInstallPossibilityCheckers.All(checker => checker.IsPossible(installerPath));
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while checking if the improvement program can be installed.");
        }

        // An exception in any checker says no.
        return false;
    }
}
