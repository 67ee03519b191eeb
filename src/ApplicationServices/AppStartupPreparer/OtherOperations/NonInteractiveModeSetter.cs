/*
 * Startup step at order 8 that reads the SetupAPI non-interactive flag and, when it is set, clears
 * it and reads it back to log whether the change held. Only an exception gives false, and
 * IgnoreResult is true, so the executor continues in every case.
 */
using System;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.SetupApi;

namespace Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations
{
    public class NonInteractiveModeSetter : IStartupOperationSync
    {
        #region Properties

        public int OperationExecutionOrder => 8;

        public bool IgnoreResult => true;

        #endregion

        #region Methods

        public bool Execute()
        {
            try
            {
                var nonInteractiveFlag = SetupApi.GetNonInteractiveModeFlag();
                if (nonInteractiveFlag)
                {
                    // Note: Windows Update sometimes override flag value to 1 after setting it to 0, hence this method can be useless in some cases.
                    Logger.Warning($"Non-Interactive mode flag: {nonInteractiveFlag}. Forcing interactive mode.");
                    SetupApi.SetNonInteractiveModeFlag(false);
                    // Reads the flag again instead of trusting the setter, so the log reflects the
                    // flag's actual value after the write.
                    nonInteractiveFlag = SetupApi.GetNonInteractiveModeFlag();
                    if (!nonInteractiveFlag)
                    {
                        Logger.Warning("Forcing interactive mode succeed.");
                    }
                    else
                    {
                        Logger.Error("Forcing interactive mode failed. Flag is getting overridden.");
                    }
                }

                // Success is reported even when the flag stayed set; only the log shows that case.
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while disabling non interactive mode.");
            }

            return false;
        }

        #endregion
    }
}
