/*
 * The asynchronous form of the other add-on managers: each control center checker returns a task,
 * and the agreement helper's async form combines them for one installer path. Implementers of the
 * checker interface include the lite installer's connection check and the shared version check,
 * which runs on the thread pool.
 */
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.CheckersAgreement;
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

    /// <summary>
    /// Returns the helper's task as is, without awaiting it here.
    /// </summary>
    public Task<bool> IsPossibleAsync(string installerPath) =>
        CheckersAgreement.AllAgreeAsync(_igccNextInstallPossibilityCheckers, checker => checker.IsPossibleAsync(installerPath),
            "the control center can be installed");
}
