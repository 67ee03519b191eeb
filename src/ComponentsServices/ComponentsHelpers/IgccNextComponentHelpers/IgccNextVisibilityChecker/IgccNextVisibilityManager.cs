/*
 * Combines every injected visibility checker with a logical AND. The checkers are awaited one at a
 * time in enumeration order, and the first false stops the loop without running the rest. An empty
 * checker set yields true, and any exception, whether from a checker or from the enumeration, is
 * logged and yields false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Installer.Core.Utilities.Logging;
using Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker.Checkers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextVisibilityChecker
{
    public class IgccNextVisibilityManager : IIgccNextVisibilityManager
    {
        private readonly IEnumerable<IIgccNextVisibilityChecker> _igccNextVisibilityCheckers;

        public IgccNextVisibilityManager(IEnumerable<IIgccNextVisibilityChecker> igccNextVisibilityCheckers)
        {
            _igccNextVisibilityCheckers = igccNextVisibilityCheckers;
        }

        public async Task<bool> CanBeVisibleAsync(string installerPath)
        {
            try
            {
                // Example: with checkers returning true, false, true, the third checker is never
                // called.
                foreach (IIgccNextVisibilityChecker visibilityChecker in _igccNextVisibilityCheckers)
                    if (!await visibilityChecker.CanBeVisibleAsync(installerPath).ConfigureAwait(false))
                        return false;

                return true;
            }
            catch (Exception e)
            {
                Logger.Exception(e, "Something went wrong while checking if IGCC Next component can be in the components list.");
            }

            return false;
        }
    }
}
