/*
 * Reads the ~MHz value of processor 0 from the hardware description in the registry; any error is
 * logged and gives null.
 */
using Installer.Core.Utilities.Logging;
using Microsoft.Win32;

namespace Installer.Core.Services.SystemHelpers.ProcessorClockChecker;

/// <summary>
/// Reads the clock Windows records for the first processor.
/// </summary>
public class ProcessorClockChecker : IProcessorClockChecker
{
    public uint? GetProcessorMaxClock()
    {
        try
        {
            using var processorKey = Registry.LocalMachine.OpenSubKey(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0");

            // The value is a DWORD, which arrives as an int; a missing key or value, or another
            // type, gives null.
            return processorKey?.GetValue("~MHz") is int megahertz ? (uint)megahertz : null;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while reading the processor clock.");
        }

        return null;
    }
}
