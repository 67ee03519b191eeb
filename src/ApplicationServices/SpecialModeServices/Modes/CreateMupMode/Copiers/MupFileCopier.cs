/*
 * Copier for CreateMup mode that asks the mup file locator for a path and copies that file into
 * the destination directory under the same name, overwriting any copy already there. The work runs
 * in a Task.Run delegate, and it completes with false, after logging, when the locator returns
 * null or copying throws.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Installer.Core.Services.Locators.MupFileLocator;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers
{
    public class MupFileCopier : ICopier
    {
        #region Fields

        private readonly IMupFileLocator _mupFileLocator;

        #endregion

        #region Constructor

        public MupFileCopier(IMupFileLocator mupFileLocator)
        {
            _mupFileLocator = mupFileLocator;
        }

        #endregion

        #region Methods

        public Task<bool> CopyAsync(string destinationDirectory)
        {
            return Task.Run(() =>
            {
                try
                {
                    Logger.Message("Copying mup file...");

                    var mupFilePath = _mupFileLocator.Locate();

                    // Only null is checked here; a non-null path to a missing file makes File.Copy
                    // throw, which the catch below logs.
                    if (mupFilePath != null)
                    {
                        var newMupFilePath = Path.Combine(destinationDirectory, Path.GetFileName(mupFilePath));

                        Logger.Message($"Copying \"{mupFilePath}\".");

                        // Overwrite is true, so repeating the copy into the same directory
                        // replaces the earlier file.
                        File.Copy(mupFilePath, newMupFilePath, true);
                        Logger.Message("Copying mup file has been completed.");

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex, "Something went wrong while copying mup file to temporary directory in CreateMup mode.");
                }

                Logger.Message("Copying mup file failed.");
                return false;
            });
        }

        #endregion
    }
}
