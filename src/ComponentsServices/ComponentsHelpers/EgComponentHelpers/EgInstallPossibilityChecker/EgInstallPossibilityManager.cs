using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker;

/// <summary>
/// The gaming power saver can be installed only if every registered checker agrees; an empty
/// checker list allows it.
/// </summary>
public class EgInstallPossibilityManager : IEgInstallPossibilityManager
{
    private readonly IEnumerable<IEgInstallPossibilityChecker> _egInstallPossibilityCheckers;

    public EgInstallPossibilityManager(IEnumerable<IEgInstallPossibilityChecker> egInstallPossibilityCheckers)
    {
        _egInstallPossibilityCheckers = egInstallPossibilityCheckers;
    }

    public async Task<bool> IsPossibleAsync(string installerPath)
    {
        try
        {
            // Checkers run one after another, and the first false stops the rest from running.
            foreach (IEgInstallPossibilityChecker checker in _egInstallPossibilityCheckers)
                if (!await checker.IsPossibleAsync(installerPath).ConfigureAwait(false))
                    return false;

            return true;
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while checking if the gaming power saver can be installed.");
        }

        // An exception in any checker says no.
        return false;
    }
}
