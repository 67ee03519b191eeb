/*
 * Copier for CreateMup mode that copies driver directories from the installer package into a
 * drivers subdirectory of the destination. It first requires that the installer's INF files
 * include a display driver the definer recognises as Intel graphics. If one is found, it copies
 * each distinct INF directory lying exactly one level below the installer directory, stopping at
 * the first failed copy. An empty result, a failed copy or an exception each log an error and
 * return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Installer.Core;
using Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;
using Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryCopier;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Services.Readers.InfFilesReader.InfFileHelpers.IntelGfxDriverDefiner;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ApplicationServices.SpecialModeServices.Modes.CreateMupMode.Copiers
{
    public class DriverCopier : ICopier
    {
        #region Fields

        private readonly IInstallerDriverCollector _installerDriverCollector;
        private readonly IDirectoryCopier _directoryCopier;
        private readonly IIntelGfxDriverDefiner _intelGfxDriverDefiner;
        private readonly IInstallerLocator _installerLocator;

        #endregion

        #region Constructor

        public DriverCopier(
            IInstallerDriverCollector installerDriverCollector,
            IDirectoryCopier directoryCopier,
            IIntelGfxDriverDefiner intelGfxDriverDefiner,
            IInstallerLocator installerLocator)
        {
            _installerDriverCollector = installerDriverCollector;
            _directoryCopier = directoryCopier;
            _intelGfxDriverDefiner = intelGfxDriverDefiner;
            _installerLocator = installerLocator;
        }

        #endregion

        #region Methods

        public async Task<bool> CopyAsync(string destinationDirectory)
        {
            try
            {
                Logger.Message("Copying drivers...");

                var driverSrcDirs = await CollectDriverSourceDirsAsync().ConfigureAwait(false);
                // An empty list comes back both when no Intel graphics INF exists and when no INF
                // directory has the required depth.
                if (driverSrcDirs.Count == 0)
                {
                    Logger.Error("No directories with GFX driver found. Copying failed.");
                    return false;
                }

                foreach (var srcDir in driverSrcDirs)
                {
                    // Each destination keeps its source directory's name. For example,
                    // "C:\Pkg\Graphics" goes to
                    // "<destination>\<MupPackageDriverSubDirectory>\Graphics".
                    var srcDirName = new DirectoryInfo(srcDir).Name;
                    var destDir = Path.Combine(destinationDirectory, Constants.MupPackageDriverSubDirectory, srcDirName);

                    Logger.Message($"Copying - source directory: \"{srcDir}\", target directory: \"{destDir}\".");
                    // The first failed copy returns false at once, leaving any directories already
                    // copied in place.
                    var copyingSucceed = _directoryCopier.Copy(new DirectoryInfo(srcDir), new DirectoryInfo(destDir), true);

                    if (!copyingSucceed)
                    {
                        Logger.Error("Copying failed.");
                        return false;
                    }
                }

                Logger.Message("Copying driver has been completed.");
                return true;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, "Something went wrong while coping driver to temporary directory in CreateMup mode.");
            }

            Logger.Error("Copying driver failed.");
            return false;
        }

        private async Task<ICollection<string>> CollectDriverSourceDirsAsync()
        {
            // InstallerInfFiles is an awaitable property, so all INF files are collected before
            // filtering.
            var installerInfFiles = await _installerDriverCollector.InstallerInfFiles;

            // The graphics INF only gates the copy; every INF directory at the right depth is
            // copied, not just this one's.
            var gfxDriver = installerInfFiles.FirstOrDefault(x => x is DisplayInfFile i && _intelGfxDriverDefiner.IsIntelGfxDriver(i));
            if (gfxDriver?.InfFilePath == null)
            {
                Logger.Error("No GFX drivers found.");
                return new List<string>();
            }

            // Create mup engine require driver files in separate directory, hence parent directories of drivers are collected.
            var installerLocationDepth = Path.GetFullPath(_installerLocator.LocateInstallerDirectory()?.FullName ?? string.Empty).Split(Path.DirectorySeparatorChar).Length;
            // Depth is the number of segments after splitting on the separator. An installer
            // directory "C:\Pkg" gives 2, so "C:\Pkg\Graphics" (3) is kept while
            // "C:\Pkg\Graphics\x64" (4) and files directly in "C:\Pkg" are dropped. Distinct
            // removes duplicates when several INFs share a directory. If the locator yields null,
            // GetFullPath of an empty string throws, and CopyAsync catches that.
            return installerInfFiles
                .Select(i => Path.GetDirectoryName(i.InfFilePath))
                .Where(d => Path.GetFullPath(d).Split(Path.DirectorySeparatorChar).Length == installerLocationDepth + 1)
                .Distinct()
                .ToList();
        }

        #endregion
    }
}
