/*
 * P/Invoke declarations for setupapi.dll. NewDevApi's rollback uses them in a fixed order: it
 * creates an empty device information set, opens one device into it by instance ID, passes the
 * filled SP_DEVINFO_DATA to newdev, and then destroys the set. SetupApi wraps the two
 * non-interactive-mode calls.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Installer.Core.WindowsApi.SetupApi;

/// <summary>
/// The setupapi.dll functions the installer calls.
/// </summary>
internal static class SetupApiNativeMethods
{
    /// <summary>
    /// Limits SetupDiGetClassDevsW to devices that are present now.
    /// </summary>
    public const uint DIGCF_PRESENT = 0x2;
    /// <summary>
    /// The SPDRP_ values choose which property SetupDiGetDeviceRegistryPropertyW reads.
    /// </summary>
    public const uint SPDRP_DEVICEDESC = 0x0;
    public const uint SPDRP_HARDWAREID = 0x1;
    public const uint SPDRP_COMPATIBLEIDS = 0x2;
    public const uint SPDRP_DRIVER = 0x9;
    public const uint SPDRP_FRIENDLYNAME = 0xC;

    /// <summary>
    /// INVALID_HANDLE_VALUE, which the set-creating calls return on failure; compare handles
    /// against it rather than against zero.
    /// </summary>
    public static readonly IntPtr InvalidHandleValue = new(-1);

    /// <summary>
    /// One device of a device information set.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_DEVINFO_DATA
    {
        /// <summary>
        /// Must be set to Marshal.SizeOf of this struct before any call fills it, as NewDevApi
        /// does; the size differs between 32 and 64 bits because of the IntPtr field.
        /// </summary>
        public uint cbSize;
        public Guid ClassGuid;
        public uint DevInst;
        public IntPtr Reserved;
    }

    [DllImport("setupapi.dll")]
    public static extern bool SetupGetNonInteractiveMode();

    /// <summary>
    /// Returns the previous value of the flag.
    /// </summary>
    [DllImport("setupapi.dll")]
    public static extern bool SetupSetNonInteractiveMode(bool nonInteractiveFlag);

    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern IntPtr SetupDiGetClassDevsW(ref Guid classGuid, string? enumerator, IntPtr hwndParent, uint flags);

    [DllImport("setupapi.dll", SetLastError = true)]
    public static extern IntPtr SetupDiCreateDeviceInfoList(IntPtr classGuid, IntPtr hwndParent);

    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool SetupDiOpenDeviceInfoW(IntPtr deviceInfoSet, string? deviceInstanceId, IntPtr hwndParent,
        uint openFlags, ref SP_DEVINFO_DATA deviceInfoData);

    [DllImport("setupapi.dll", SetLastError = true)]
    public static extern bool SetupDiEnumDeviceInfo(IntPtr deviceInfoSet, uint memberIndex, ref SP_DEVINFO_DATA deviceInfoData);

    /// <summary>
    /// Called first with a null buffer to learn requiredSize in bytes, then again with a buffer of
    /// that size.
    /// </summary>
    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool SetupDiGetDeviceRegistryPropertyW(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData,
        uint property, out uint propertyRegDataType, byte[]? propertyBuffer, uint propertyBufferSize, out uint requiredSize);

    /// <summary>
    /// The size and requiredSize are counted in characters, not bytes.
    /// </summary>
    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool SetupDiGetDeviceInstanceIdW(IntPtr deviceInfoSet, ref SP_DEVINFO_DATA deviceInfoData,
        StringBuilder deviceInstanceId, uint deviceInstanceIdSize, out uint requiredSize);

    /// <summary>
    /// Every set returned by SetupDiCreateDeviceInfoList or SetupDiGetClassDevsW needs this call;
    /// NewDevApi makes it in a finally block.
    /// </summary>
    [DllImport("setupapi.dll", SetLastError = true)]
    public static extern bool SetupDiDestroyDeviceInfoList(IntPtr deviceInfoSet);
}
