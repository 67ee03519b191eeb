/*
 * Startup step, run at order 5, that checks whether the process's base directory lies inside the
 * temp path and, if so, has the directory access security service apply its rules to that
 * directory. Outside the temp path it succeeds without changing anything. A false result from the
 * service, or any exception, makes it return false, and because IgnoreResult is false the executor
 * then stops the startup sequence.
 */
using System;
using System.IO;
using Installer.Core.Services.Security.FileSystemAccessSecurityServices;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppStartupPreparer;

namespace Installer.Services.ApplicationServices.AppStartupOperationsExecutor.OtherOperations
{
    public class AppCodeBaseLocationAdminSetter : IStartupOperationSync
    {
        #region Fields

        private readonly IDirectoryAccessSecurityService _directoryAccessSecurityService;

        #endregion

        #region Constructor

        public AppCodeBaseLocationAdminSetter(IDirectoryAccessSecurityService directoryAccessSecurityService)
        {
            _directoryAccessSecurityService = directoryAccessSecurityService;
        }

        #endregion

        #region Methods

        public int OperationExecutionOrder => 5;

        public bool IgnoreResult => false;

        public bool Execute()
        {
            try
            {
                var tempPath = Path.GetTempPath();
                var codeBasePath = AppContext.BaseDirectory;

                // Set permissions for installer if it has been executed from temp folder.
                if (codeBasePath.Contains(tempPath, StringComparison.OrdinalIgnoreCase))
                {
                    return SetAdminRights(codeBasePath);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while setting temp folder admin privilages.");
            }

            // Reached only after an exception has been logged.
            return false;
        }

        private bool SetAdminRights(string directory)
        {
            Logger.Message($"Setting admin access rights - Directory: {directory}.");

            // The service's boolean is logged and then passed straight back as the step's result.
            var adminRightsSet = _directoryAccessSecurityService.SetSafeRulesForDirectory(directory);

            Logger.Message(adminRightsSet ? "Setting admin access rights - DONE" : "Setting admin access rights - FAILED");

            return adminRightsSet;
        }

        #endregion
    }
}
