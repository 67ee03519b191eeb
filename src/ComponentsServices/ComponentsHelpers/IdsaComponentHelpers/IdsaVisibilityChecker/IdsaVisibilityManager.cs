using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;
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

    public bool IsIdsaComponentVisible(string installerPath) =>
        CheckersAgreement.AllAgree(_idsaVisibilityCheckers, checker => checker.IsIdsaVisible(installerPath),
            "the support assistant can be listed");
}
