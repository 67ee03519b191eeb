using System.Runtime.InteropServices;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Utilities;
using Native = Installer.Core.WindowsApi.SetupApi.SetupApiNativeMethods;

namespace Installer.Core.WindowsApi.NewDevApi;

/// <summary>
/// Installs and rolls back drivers through newdev.dll. Both calls block until Windows is done.
/// </summary>
public static class NewDevApi
{
    /// <summary>
    /// Installs the INF file on every present device it supports. The install is forced, so a
    /// repair or a clean install also puts the same or an older version back.
    /// </summary>
    public static DriverResult InstallDriver(string infPath)
    {
        var succeeded = NewDevNativeMethods.DiInstallDriverW(IntPtr.Zero, infPath, NewDevNativeMethods.DIIRFLAG_FORCE_INF,
            out var needReboot);

        return GetResult(succeeded, needReboot, $"Installation of \"{infPath}\"");
    }

    /// <summary>
    /// Rolls the device, found by its instance path, back to its previous driver.
    /// </summary>
    public static DriverResult Rollback(IDevice device)
    {
        var deviceInfoSet = Native.SetupDiCreateDeviceInfoList(IntPtr.Zero, IntPtr.Zero);
        if (deviceInfoSet == Native.InvalidHandleValue)
        {
            return GetResult(false, false, "Creation of the device information set");
        }

        try
        {
            var deviceInfoData = new Native.SP_DEVINFO_DATA { cbSize = (uint)Marshal.SizeOf<Native.SP_DEVINFO_DATA>() };
            var needReboot = false;
            var succeeded =
                Native.SetupDiOpenDeviceInfoW(deviceInfoSet, device.DeviceInstancePath, IntPtr.Zero, 0, ref deviceInfoData) &&
                NewDevNativeMethods.DiRollbackDriver(deviceInfoSet, ref deviceInfoData, IntPtr.Zero,
                    NewDevNativeMethods.ROLLBACK_FLAG_NO_UI, out needReboot);

            return GetResult(succeeded, needReboot, $"Rollback of \"{device.DeviceInstancePath}\"");
        }
        finally
        {
            Native.SetupDiDestroyDeviceInfoList(deviceInfoSet);
        }
    }

    /// <summary>
    /// Must be called right after the failed call, while its last error is still set.
    /// </summary>
    private static DriverResult GetResult(bool succeeded, bool needReboot, string operation)
    {
        int? errorCode = succeeded ? null : Marshal.GetLastWin32Error();

        return ResultHelpers.GetDriverResult(
            succeeded ? OperationResult.Success : OperationResult.Failure,
            needReboot ? RebootType.Required : RebootType.None,
            errorCode,
            succeeded ? $"{operation} succeeded." : $"{operation} failed with error code {errorCode}.");
    }
}
