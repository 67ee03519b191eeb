/*
 * Walks the installer folder and all its subfolders for INF files and parses each one with the INF
 * reader. The result is exposed through a lazy value. A missing folder or a failure during the
 * walk is logged, and the files collected up to that point are returned, possibly none.
 */
using Installer.Core.Models;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Services.Readers.InfFilesReader;
using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.Collectors.DriverCollector.InstallerDriverCollector;

/// <summary>
/// Reads every *.inf file under the installer's folder once; files that cannot be read are
/// skipped.
/// </summary>
public class InstallerDriverCollector : IInstallerDriverCollector
{
    private const string InfFilePattern = "*.inf";

    private readonly IInstallerLocator _installerLocator;
    private readonly IInfFileReader _infFileReader;

    public InstallerDriverCollector(IInstallerLocator installerLocator, IInfFileReader infFileReader)
    {
        _installerLocator = installerLocator;
        _infFileReader = infFileReader;
        // Task.FromResult means the whole folder walk runs synchronously when the lazy value's
        // factory first runs.
        InstallerInfFiles = new AsyncLazy<ICollection<IInfFile>>(() => Task.FromResult(CollectInfFiles()));
    }

    public AsyncLazy<ICollection<IInfFile>> InstallerInfFiles { get; }

    private ICollection<IInfFile> CollectInfFiles()
    {
        var infFiles = new List<IInfFile>();
        try
        {
            var installerDirectory = _installerLocator.LocateInstallerDirectory();
            // An unknown folder gives an empty list, and the count message below is not logged.
            if (installerDirectory is null)
            {
                Logger.Error("The installer folder is unknown; no INF files collected.");
                return infFiles;
            }

            // Matching ignores case, so a file named DRIVER.INF is found as well.
            var options = new EnumerationOptions { RecurseSubdirectories = true, MatchCasing = MatchCasing.CaseInsensitive };
            foreach (var path in Directory.EnumerateFiles(installerDirectory.FullName, InfFilePattern, options))
            {
                // A file the reader returns null for is skipped; the walk continues with the next
                // file.
                var infFile = _infFileReader.Read(path);
                if (infFile is not null)
                {
                    infFiles.Add(infFile);
                }
            }
        }
        catch (Exception ex)
        {
            // An exception stops the walk but keeps the files already read. If it happens after
            // three files, those three are returned.
            Logger.Exception(ex, "Something went wrong while collecting the installer's INF files.");
        }

        Logger.Message($"Found {infFiles.Count} INF file(s) in the installer folder.");
        return infFiles;
    }
}
