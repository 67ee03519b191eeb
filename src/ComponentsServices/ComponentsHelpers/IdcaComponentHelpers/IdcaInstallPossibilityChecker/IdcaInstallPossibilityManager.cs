using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;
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

    public bool IsPossible(string installerPath) =>
        CheckersAgreement.AllAgree(_idcaInstallPossibilityCheckers, checker => checker.IsPossible(installerPath),
            "the improvement program can be installed");
}
