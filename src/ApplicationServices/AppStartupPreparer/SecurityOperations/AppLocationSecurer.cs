/*
 * Securer at order 5 that gets the installer executable's location from the locator and lets the
 * secure-location checker decide whether it is acceptable. A null location or an exception counts
 * as unsafe. Execute then returns false, and because IgnoreResult is false the executor shows
 * ErrorModel's warning (unless a restart is under way) and stops startup. The executor doesn't
 * read MessageWhenSecurerBroken or AppStartupSecurerType.
 */
using System;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Services.Security.PathSecureLocationChecker;
using Installer.Core.Utilities.Logging;
using Installer.Models;
using Installer.Services.ApplicationServices.AppStartupOperationsExecutor;
using Installer.Services.ApplicationServices.AppStartupPreparer;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.SecurityOperations
{
    public sealed class AppLocationSecurer : IStartupOperationSync, IAppStartupSecurer
    {
        #region Fields

        private readonly IInstallerLocator _installerLocator;
        private readonly IPathSecureLocationChecker _pathSecureLocationChecker;

        #endregion

        #region Constructor

        public AppLocationSecurer(IInstallerLocator installerLocator, IPathSecureLocationChecker pathSecureLocationChecker)
        {
            _installerLocator = installerLocator;
            _pathSecureLocationChecker = pathSecureLocationChecker;
        }

        #endregion

        #region Properties

        public AppStartupSecurerType AppStartupSecurerType => AppStartupSecurerType.SafeAppLocation;

        public bool IgnoreResult => false;

        public string MessageWhenSecurerBroken => "The application cannot be started. Please move the installer package to non-system directory.";

        /// <summary>
        /// A new model is built on every read, using the current localized header and description.
        /// </summary>
        public WarningDialogBoxModel ErrorModel => new WarningDialogBoxModel
        {
            Header = Lang.AppStartupProtector_UnsafeAppLocationHeader,
            Description = Lang.AppStartupProtector_UnsafeAppLocationInfo,
            IsOkButtonVisible = true
        };

        /// <summary>
        /// Shares order 5 with AppCodeBaseLocationAdminSetter, so which of the two runs first
        /// depends on registration order.
        /// </summary>
        public int OperationExecutionOrder => 5;

        #endregion

        #region Methods

        public bool Execute()
        {
            try
            {
                var installerExeLocation = _installerLocator.GetInstallerExeLocation();

                // A null location falls through to the false at the end, blocking startup just
                // like an unsafe path.
                if (installerExeLocation != null)
                {
                    return _pathSecureLocationChecker.IsSafeLocation(installerExeLocation);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while checking if application is located in unsafe directory.");
            }

            return false;
        }

        #endregion
    }
}
