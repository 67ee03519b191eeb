/*
 * Single-instance guard at order 2. On first evaluation it creates a named system mutex with
 * initial ownership and records whether this process created it. The answer is cached in static
 * fields so later calls don't create another mutex. Execute turns an undetermined result into
 * false, so a failed check also blocks startup, and as a securer its ErrorModel is shown by the
 * executor on failure.
 */
using System;
using System.Threading;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities.Logging;
using Installer.Models;
using Installer.Services.ApplicationServices.AppStartupOperationsExecutor;
using Installer.Services.ApplicationServices.AppStartupPreparer;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.SecurityOperations
{
    public sealed class AppInstanceSecurer : IStartupOperationSync, IAppStartupSecurer
    {
        #region Fields

        /// <summary>
        /// Kept in a static field so the mutex object stays reachable while the process runs; it is
        /// never released or disposed here.
        /// </summary>
        private static Mutex? _initialiseMutex;
        /// <summary>
        /// Null means not yet determined, or that the last attempt failed; failure resets it to
        /// null so the next read tries again.
        /// </summary>
        private static bool? _isNewInstance;

        #endregion

        #region Properties

        public int OperationExecutionOrder => 2;

        public bool IgnoreResult => false;

        public string MessageWhenSecurerBroken => "The application cannot be started. Only one installer instance can be run at once.";

        public AppStartupSecurerType AppStartupSecurerType => AppStartupSecurerType.AppInstance;

        public WarningDialogBoxModel ErrorModel => new WarningDialogBoxModel
        {
            Header = Lang.AppStartupProtector_AppInstanceHeader,
            Description = Lang.AppStartupProtector_AppInstanceInfo,
            IsOkButtonVisible = true
        };

        private static bool? IsFirstAppLaunched
        {
            get
            {
                if (_isNewInstance != null)
                {
                    return _isNewInstance;
                }

                try
                {
                    const string mutexName = "InstallerInstance";
                    // createdNew is true for the first process to create the mutex under this
                    // name. A second launch while the first runs gets false and is refused.
                    _initialiseMutex = new Mutex(true, mutexName, out var createdNew);
                    _isNewInstance = createdNew;
                    return _isNewInstance;
                }
                catch (Exception ex)
                {
                    // This runs at order 2, before the logger is prepared, so an exception here
                    // normally propagates through the executor to its caller.
                    if (!Logger.IsLoggerPrepared) throw; // throw exception because the purpose of this method is to log it. It isn't log-able if logger isn't initialized yet.
                    Logger.Exception(ex, "Something went wrong while checking if application is running the second instance of the installer.");
                }

                return _isNewInstance = null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null (undetermined) result counts as not being the first instance.
        /// </summary>
        public bool Execute() => IsFirstAppLaunched ?? false;

        #endregion
    }
}
