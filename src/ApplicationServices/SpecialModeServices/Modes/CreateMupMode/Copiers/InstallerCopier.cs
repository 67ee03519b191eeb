/*
 * Copier for CreateMup mode that copies the running installer executable into the destination
 * directory under its own file name, overwriting any existing file. The work runs in a Task.Run
 * delegate. A null path, a missing file or any exception logs a failure and completes with false
 * rather than faulting the task.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers
{
    public class InstallerCopier : ICopier
    {
        #region Fields

        private readonly IInstallerLocator _installerLocator;

        #endregion

        #region Constructor

        public InstallerCopier(IInstallerLocator installerLocator)
        {
            _installerLocator = installerLocator;
        }

        #endregion

        #region Methods

        public Task<bool> CopyAsync(string destinationDirectory)
        {
            return Task.Run(() =>
            {
                try
                {
                    Logger.Message("Copying installer...");

                    var installerExePath = _installerLocator.GetInstallerExeLocationWithFileName();
                    var installerExeName = Path.GetFileName(installerExePath);

                    // All three checks must pass; otherwise control falls through to the failure
                    // message without an error being logged.
                    if (installerExePath != null && installerExeName != null && File.Exists(installerExePath))
                    {
                        var newExePath = Path.Combine(destinationDirectory, installerExeName);

                        Logger.Message($"Copying \"{installerExePath}\".");

                        // Overwrite is true, so an earlier copy at the destination is replaced
                        // instead of throwing.
                        File.Copy(installerExePath, newExePath, true);
                        Logger.Message("Copying installer has been completed.");

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, "Something went wrong while coping installer to temporary directory in CreateMup mode.");
                }

                // Reached both when the checks fail and after a caught exception.
                Logger.Message("Copying installer failed.");
                return false;
            });
        }

        #endregion
    }
}
