/*
 * Startup step at order 3. It reads the log file paths from the locator, has the logger security
 * service secure those files (optionally deleting old logs), and then prepares the static Logger
 * with the same list. Arguments are parsed at order 0, so ParsedSwitches is filled when
 * DeleteOldLogFile is read. IO errors are swallowed and reported as success, so startup continues
 * even if the logger was not prepared.
 */
using System;
using System.IO;
using System.Linq;
using Installer.Core.Services.CommandLineArgsParser;
using Installer.Core.Services.Locators.LogFileLocator;
using Installer.Core.Services.Security.LoggerSecurityService;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppStartupPreparer;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations
{
    public class LoggerPreparer : IStartupOperationSync
    {
        #region Fields

        private readonly IArgsParserService _argsParserService;
        private readonly ILogFileLocator _logFileLocator;
        private readonly ILoggerSecurityService _loggerSecurityService;

        #endregion

        #region Constructor

        public LoggerPreparer(
            IArgsParserService argsParserService,
            ILogFileLocator logFileLocator,
            ILoggerSecurityService loggerSecurityService)
        {
            _argsParserService = argsParserService;
            _logFileLocator = logFileLocator;
            _loggerSecurityService = loggerSecurityService;
        }

        #endregion

        #region Properties

        public bool IgnoreResult => false;

        public int OperationExecutionOrder => 3;

        /// <summary>
        /// True only when signature verification is not disabled and no auto-install mode was
        /// given; passing either switch keeps the existing logs.
        /// </summary>
        private bool DeleteOldLogFile => !_argsParserService.ParsedSwitches.DisableDigitalSignatureVerification && _argsParserService.ParsedSwitches.AutoInstallMode == null;

        #endregion

        #region Methods

        public bool Execute()
        {
            try
            {
                // Materialized once so that securing and preparing use the same set of paths.
                var logFilePaths = _logFileLocator.LogFilePaths.ToList();
                _loggerSecurityService.SecureFiles(logFilePaths, DeleteOldLogFile);
                Logger.PrepareLogger(logFilePaths);

                return true;
            }
            catch (IOException)
            {
                // No log entry is written here, since the logger may not be prepared yet.
                return true;
            }
            catch (Exception ex)
            {
                // Rethrown before preparation because Logger cannot record it yet; the executor
                // then rethrows too, for the same reason.
                if (!Logger.IsLoggerPrepared) throw; // throw exception because the purpose of this method is to log it. It isn't log-able if logger isn't initialized yet.
                Logger.Exception(ex, "Something went wrong while preparing logger.");
            }

            return false;
        }

        #endregion
    }
}
