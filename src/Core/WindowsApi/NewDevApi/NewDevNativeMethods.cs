/*
 * Declares the two newdev.dll calls that NewDevApi wraps; both return a bool and set the last
 * error, which NewDevApi.GetResult reads right after.
 */
using System.Runtime.InteropServices;
using Installer.Core.WindowsApi.SetupApi;

namespace Installer.Core.WindowsApi.NewDevApi;

/// <summary>
/// The newdev.dll functions the installer calls.
/// </summary>
internal static class NewDevNativeMethods
{
    public const uint DIIRFLAG_FORCE_INF = 0x2;
    public const uint ROLLBACK_FLAG_NO_UI = 0x1;

    [DllImport("newdev.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    public static extern bool DiInstallDriverW(IntPtr hwndParent, string infPath, uint flags, out bool needReboot);

    /// <summary>
    /// The device data must come from SetupDiOpenDeviceInfoW on the same set, with its cbSize
    /// already set.
    /// </summary>
    [DllImport("newdev.dll", SetLastError = true)]
    public static extern bool DiRollbackDriver(IntPtr deviceInfoSet, ref SetupApiNativeMethods.SP_DEVINFO_DATA deviceInfoData,
        IntPtr hwndParent, uint flags, out bool needReboot);
}
