/*
 * Startup step at order 8 that writes a fixed LogLevel DWORD under the machine-wide Windows Setup
 * registry key, creating the key if it is missing. It needs write access to HKEY_LOCAL_MACHINE. A
 * null key or any exception is logged and returns false, but IgnoreResult is true, so the executor
 * carries on with later steps.
 */
using System;
using System.Globalization;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppStartupPreparer;
using Microsoft.Win32;

namespace Installer.Services.ApplicationServices.AppStartupOperationsExecutor.OtherOperations
{
    public class SetupapiLoggingLevelSetter : IStartupOperationSync
    {
        #region Methods

        public int OperationExecutionOrder => 8;

        public bool IgnoreResult => true;

        public bool Execute()
        {
            try
            {
                // CreateSubKey opens the key if it exists or creates it, with write access
                // requested; the using statement disposes the handle when Execute returns.
                using var regKey = Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Setup", true);
                if (regKey == null)
                {
                    Logger.Error(@"Setting SetupAPI logging level failed. Could not create/open ""HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Setup""");
                    return false;
                }

                const string setupApiFlags = "8800FFFF";
                // HexNumber lets an eight-digit value above int.MaxValue parse into a negative int
                // with the same 32 bits, and SetValue with DWord stores those bits unchanged.
                var flag = int.Parse(setupApiFlags, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                regKey.SetValue("LogLevel", flag, RegistryValueKind.DWord);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong during setting setaupapi logging level");
            }

            return false;
        }

        #endregion
    }
}
