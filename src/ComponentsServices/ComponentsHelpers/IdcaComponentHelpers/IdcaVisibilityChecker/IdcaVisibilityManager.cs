using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;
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

    public bool IsIdcaComponentVisible(string installerPath) =>
        CheckersAgreement.AllAgree(_idcaVisibilityCheckers, checker => checker.CanBeVisible(installerPath),
            "the improvement program can be listed");
}
