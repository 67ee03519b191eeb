/*
 * Reads the present devices of each class listed in DeviceClasses through SetupAPI and turns each
 * one into a Device record. ReadDevices walks the classes in table order, so display devices come
 * before audio devices. For each class, ReadClassDevices opens a device information set and
 * enumerates it. The private readers fill in the name, instance id, hardware and compatible ids,
 * INF path and problem code from that set, from the registry driver key and from the configuration
 * manager. The set is destroyed when the class is done.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Installer.Core.Models.Enums;
using Installer.Core.Services.Readers.DevicesReader.DeviceModels;
using Installer.Core.Utilities.Logging;
using Installer.Core.WindowsApi.CfgMgr32Api;
using Microsoft.Win32;
using Native = Installer.Core.WindowsApi.SetupApi.SetupApiNativeMethods;

namespace Installer.Core.Services.Readers.DevicesReader;

/// <summary>
/// Reads the present Display and Media (audio) class devices through SetupAPI, display devices
/// first.
/// </summary>
public class DevicesReader : IDevicesReader
{
    /// <summary>
    /// Size in characters of the instance id buffer; an id that does not fit makes ReadInstanceId
    /// return null.
    /// </summary>
    private const int MaxDeviceIdLength = 200;
    /// <summary>
    /// The trailing backslash lets the device's driver key, which is relative to this key, be
    /// appended directly.
    /// </summary>
    private const string DriverKeysPath = @"SYSTEM\CurrentControlSet\Control\Class\";

    /// <summary>
    /// Each class GUID is paired with the DeviceType its devices get; the array order is the order
    /// of the returned list.
    /// </summary>
    private static readonly (Guid ClassGuid, DeviceType DeviceType)[] DeviceClasses =
    {
        (new Guid("4d36e968-e325-11ce-bfc1-08002be10318"), DeviceType.Display),
        (new Guid("4d36e96c-e325-11ce-bfc1-08002be10318"), DeviceType.Audio)
    };

    /// <summary>
    /// Empty when the devices cannot be read.
    /// </summary>
    public ICollection<IDevice> ReadDevices()
    {
        var devices = new List<IDevice>();
        try
        {
            // A class that throws stops the loop, but devices already added from earlier classes
            // stay in the returned list.
            foreach (var (classGuid, deviceType) in DeviceClasses)
            {
                devices.AddRange(ReadClassDevices(classGuid, deviceType));
            }
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while reading devices.");
        }

        return devices;
    }

    private static List<IDevice> ReadClassDevices(Guid classGuid, DeviceType deviceType)
    {
        // DIGCF_PRESENT limits the set to devices that are present now.
        var deviceInfoSet = Native.SetupDiGetClassDevsW(ref classGuid, null, IntPtr.Zero, Native.DIGCF_PRESENT);
        if (deviceInfoSet == Native.InvalidHandleValue)
        {
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        // The finally block releases the device information set even when reading a property
        // throws.
        try
        {
            var devices = new List<IDevice>();
            // SetupAPI requires cbSize to be set before SP_DEVINFO_DATA is passed in; the same
            // struct is reused for every index.
            var data = new Native.SP_DEVINFO_DATA { cbSize = (uint)Marshal.SizeOf<Native.SP_DEVINFO_DATA>() };
            // Enumeration ends at the first index for which SetupDiEnumDeviceInfo returns false.
            for (uint index = 0; Native.SetupDiEnumDeviceInfo(deviceInfoSet, index, ref data); index++)
            {
                // The friendly name is preferred, then the device description; with neither, the
                // name is null.
                var displayName = ReadProperty(deviceInfoSet, ref data, Native.SPDRP_FRIENDLYNAME).FirstOrDefault()
                                  ?? ReadProperty(deviceInfoSet, ref data, Native.SPDRP_DEVICEDESC).FirstOrDefault();
                var driverKey = ReadProperty(deviceInfoSet, ref data, Native.SPDRP_DRIVER).FirstOrDefault();

                devices.Add(new Device(
                    displayName,
                    ReadInstanceId(deviceInfoSet, ref data),
                    deviceType,
                    ReadProperty(deviceInfoSet, ref data, Native.SPDRP_HARDWAREID)
                        .Concat(ReadProperty(deviceInfoSet, ref data, Native.SPDRP_COMPATIBLEIDS)).ToArray(),
                    ReadInfPath(driverKey),
                    ReadProblemCode(data.DevInst)));
            }

            return devices;
        }
        finally
        {
            Native.SetupDiDestroyDeviceInfoList(deviceInfoSet);
        }
    }

    /// <summary>
    /// A string or multi-string property split into its strings; empty when the device has none.
    /// </summary>
    private static string[] ReadProperty(IntPtr deviceInfoSet, ref Native.SP_DEVINFO_DATA data, uint property)
    {
        // The first call passes no buffer only to learn the required size, so its return value is
        // ignored.
        Native.SetupDiGetDeviceRegistryPropertyW(deviceInfoSet, ref data, property, out _, null, 0, out var size);
        var buffer = new byte[size];
        if (size == 0 || !Native.SetupDiGetDeviceRegistryPropertyW(deviceInfoSet, ref data, property, out _, buffer, size, out _))
        {
            return Array.Empty<string>();
        }

        // The W function returns UTF-16 text. A multi-string such as "A\0B\0\0" splits into "A"
        // and "B"; the empty entries from the terminators are dropped.
        return Encoding.Unicode.GetString(buffer).Split('\0', StringSplitOptions.RemoveEmptyEntries);
    }

    private static string? ReadInstanceId(IntPtr deviceInfoSet, ref Native.SP_DEVINFO_DATA data)
    {
        var instanceId = new StringBuilder(MaxDeviceIdLength);

        return Native.SetupDiGetDeviceInstanceIdW(deviceInfoSet, ref data, instanceId, MaxDeviceIdLength, out _)
            ? instanceId.ToString()
            : null;
    }

    /// <summary>
    /// A nonzero code is returned only when the status query succeeds and DN_HAS_PROBLEM is set; a
    /// failed query also yields 0.
    /// </summary>
    private static int ReadProblemCode(uint devInst) =>
        CfgMgr32NativeMethods.CM_Get_DevNode_Status(out var status, out var problem, devInst, 0) == CfgMgr32NativeMethods.CR_SUCCESS &&
        (status & CfgMgr32NativeMethods.DN_HAS_PROBLEM) != 0
            ? (int)problem
            : 0;

    /// <summary>
    /// The InfPath value of the device's driver key names a file in %windir%\INF.
    /// </summary>
    private static string? ReadInfPath(string? driverKey)
    {
        if (driverKey is null)
        {
            return null;
        }

        // A missing key gives null, and the null-conditional below then yields a null path.
        using var key = Registry.LocalMachine.OpenSubKey(DriverKeysPath + driverKey);

        return key?.GetValue("InfPath") is string infFileName
            ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "INF", infFileName)
            : null;
    }
}
