/*
 * Writes a minidump of this process, of the requested type, next to the first log file. It returns
 * true only when MiniDumpWriteDump reports success. A native failure or any exception is logged,
 * and the method returns false.
 */
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using Installer.Core.Services.Locators.LogFileLocator;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.DbghelpApi;

namespace Installer.Core.Services.Collectors.MemoryDumpCollector;

/// <summary>
/// Writes Installer_&lt;timestamp&gt;.dmp of this process into the folder of the first log file.
/// </summary>
public class MemoryDumpCollector : IMemoryDumpCollector
{
    private readonly ILogFileLocator _logFileLocator;

    public MemoryDumpCollector(ILogFileLocator logFileLocator)
    {
        _logFileLocator = logFileLocator;
    }

    public bool CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE dumpType)
    {
        try
        {
            // First throws when no log path is given; the catch below turns that into false. A
            // path with no folder part gives an empty folder, so the dump lands in the current
            // directory.
            var logFolder = Path.GetDirectoryName(_logFileLocator.LogFilePaths.First()) ?? string.Empty;
            // The timestamp has one-second resolution. Two dumps written in the same second share
            // a name, and FileMode.Create overwrites the first one.
            var dumpPath = Path.Combine(logFolder,
                $"Installer_{DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture)}.dmp");

            using var process = Process.GetCurrentProcess();
            using var dumpFile = new FileStream(dumpPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            // The dump goes straight into the open file stream, with no exception, user stream or
            // callback data, which are the three IntPtr.Zero arguments.
            if (!DbghelpNativeMethods.MiniDumpWriteDump(process.Handle, (uint)process.Id, dumpFile.SafeFileHandle, dumpType,
                    IntPtr.Zero, IntPtr.Zero, IntPtr.Zero))
            {
                Logger.Error($"Memory dump \"{dumpPath}\" was not written. Error code: {Marshal.GetLastWin32Error()}.");
                return false;
            }

            Logger.Message($"Memory dump written to \"{dumpPath}\".");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while writing memory dump file.");
        }

        return false;
    }
}
