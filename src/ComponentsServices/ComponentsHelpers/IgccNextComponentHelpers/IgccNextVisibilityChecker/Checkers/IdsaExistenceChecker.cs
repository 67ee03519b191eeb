/*
 * Decides whether the IGCC Next component may be shown, based on IDSA. It asks the path finder for
 * the IDSA component path and answers true when a path is found and IDSA is either already
 * installed there or passes its own visibility check. The work runs on a thread-pool task, and the
 * installer path argument is not used.
 */
using System;
using System.Threading.Tasks;
using Installer.Core.Services.Collectors.AppsCollector.AppVersionCollector.AppInstalledVersionCollector;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;
using Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaVisibilityChecker;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers
{
    public class IdsaExistenceChecker : IIgccNextVisibilityChecker
    {
        private readonly IAppInstalledVersionCollector _appInstalledVersionCollector;
        private readonly IIdsaVisibilityManager _idsaVisibilityChecker;
        private readonly IIdsaPathFinder _idsaPathFinder;

        public IdsaExistenceChecker(
            IAppInstalledVersionCollector appInstalledVersionCollector,
            IIdsaVisibilityManager idsaVisibilityChecker,
            IIdsaPathFinder idsaPathFinder)
        {
            _appInstalledVersionCollector = appInstalledVersionCollector;
            _idsaVisibilityChecker = idsaVisibilityChecker;
            _idsaPathFinder = idsaPathFinder;
        }

        public Task<bool> CanBeVisibleAsync(string installerPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    // A null path ends the check with false. Installation is tested first, and the
                    // visibility check runs only when IDSA is reported as not installed. Any
                    // exception is logged and also gives false.
                    string? idsaFilePath = _idsaPathFinder.GetIdsaComponentPath();

                    if (idsaFilePath is not null)
                        if (IsIdsaInstalled(idsaFilePath) || _idsaVisibilityChecker.IsIdsaComponentVisible(idsaFilePath))
                            return true;
                }
                catch (Exception e)
                {
                    Logger.Exception(e, "Something went wrong while checking if IGCC Next can be visible on UI depending on IDSA existence.");
                }

                return false;
            });
        }

        private bool IsIdsaInstalled(string idsaFilePath)
        {
            // IDSA counts as installed when the collector returns anything other than the default
            // value of its result type for that path.
            return _appInstalledVersionCollector.Collect(idsaFilePath) != default;
        }
    }
}
