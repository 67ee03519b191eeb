using System.Diagnostics;
using System.Runtime.InteropServices;
using Installer.Core.WindowsApi.NtDllApi;

namespace Installer.Core.Extensions;

/// <summary>
/// Process helpers.
/// </summary>
public static class ProcessExtensions
{
    /// <summary>
    /// The process that started <paramref name="process"/>; null when it has exited.
    /// </summary>
    public static Process? Parent(this Process process)
    {
        var status = NtDllNativeMethods.NtQueryInformationProcess(process.Handle, NtDllNativeMethods.ProcessBasicInformation,
            out var information, Marshal.SizeOf<NtDllNativeMethods.PROCESS_BASIC_INFORMATION>(), out _);
        if (status != 0)
        {
            throw new InvalidOperationException($"NtQueryInformationProcess failed with status 0x{status:X8}.");
        }

        try
        {
            return Process.GetProcessById(information.InheritedFromUniqueProcessId.ToInt32());
        }
        catch (ArgumentException)
        {
            // No process runs with that id any more.
            return null;
        }
    }
}
