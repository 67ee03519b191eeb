using System.Runtime.InteropServices;

namespace Installer.Core.WindowsApi.NtDllApi;

/// <summary>
/// The ntdll.dll functions the installer calls.
/// </summary>
internal static class NtDllNativeMethods
{
    public const int ProcessBasicInformation = 0;

    /// <summary>
    /// PROCESS_BASIC_INFORMATION; every field is pointer-sized on both 32 and 64 bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PROCESS_BASIC_INFORMATION
    {
        public IntPtr ExitStatus;
        public IntPtr PebBaseAddress;
        public IntPtr AffinityMask;
        public IntPtr BasePriority;
        public IntPtr UniqueProcessId;
        public IntPtr InheritedFromUniqueProcessId;
    }

    /// <summary>
    /// Returns an NTSTATUS; 0 is success.
    /// </summary>
    [DllImport("ntdll.dll")]
    public static extern int NtQueryInformationProcess(IntPtr processHandle, int processInformationClass,
        out PROCESS_BASIC_INFORMATION processInformation, int processInformationLength, out int returnLength);
}
