using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;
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

    public Task<bool> IsPossibleAsync(string installerPath) =>
        CheckersAgreement.AllAgreeAsync(_egInstallPossibilityCheckers, checker => checker.IsPossibleAsync(installerPath),
            "the gaming power saver can be installed");
}
