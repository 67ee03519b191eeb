/*
 * Declares dbghelp's MiniDumpWriteDump, which writes a dump of a process into an already open file
 * handle.
 */
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Installer.Core.WindowsApi.DbghelpApi;

/// <summary>
/// The dbghelp.dll functions the installer calls.
/// </summary>
internal static class DbghelpNativeMethods
{
    /// <summary>
    /// SetLastError lets a false return be explained through Marshal.GetLastWin32Error.
    /// </summary>
    [DllImport("dbghelp.dll", SetLastError = true)]
    public static extern bool MiniDumpWriteDump(IntPtr process, uint processId, SafeFileHandle file, MINIDUMP_TYPE dumpType,
        IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);
}
