using Installer.Core.WindowsApi.DbghelpApi;

namespace Installer.Core.Services.Collectors.MemoryDumpCollector;

/// <summary>
/// Writes a memory dump of this process beside the logs.
/// </summary>
public interface IMemoryDumpCollector
{
    /// <summary>
    /// Returns whether the dump was written.
    /// </summary>
    bool CollectMemoryDumpForCurrentProcess(MINIDUMP_TYPE dumpType);
}
