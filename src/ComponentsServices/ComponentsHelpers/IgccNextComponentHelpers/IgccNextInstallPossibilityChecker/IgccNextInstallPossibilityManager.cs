using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstallPossibilityChecker;

/// <summary>
/// The control center can be installed only if every registered checker agrees; an empty checker
/// list allows it.
/// </summary>
public class IgccNextInstallPossibilityManager : IIgccNextInstallPossibilityManager
{
    private readonly IEnumerable<IIgccNextInstallPossibilityChecker> _igccNextInstallPossibilityCheckers;

    public IgccNextInstallPossibilityManager(IEnumerable<IIgccNextInstallPossibilityChecker> igccNextInstallPossibilityCheckers)
    {
        _igccNextInstallPossibilityCheckers = igccNextInstallPossibilityCheckers;
    }

    public async Task<bool> IsPossibleAsync(string installerPath)
    {
        try
        {
            // Checkers run one after another, and the first false stops the rest from running.
            foreach (IIgccNextInstallPossibilityChecker checker in _igccNextInstallPossibilityCheckers)
                if (!await checker.IsPossibleAsync(installerPath).ConfigureAwait(false))
                    return false;

            return true;
        }
        catch (Exception e)
        {
            Logger.Exception(e, "Something went wrong while checking if the control center can be installed.");
        }

        // An exception in any checker says no.
        return false;
    }
}
