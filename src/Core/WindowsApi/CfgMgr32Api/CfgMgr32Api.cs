using Installer.Core.Utilities.Logging;

namespace Installer.Core.WindowsApi.CfgMgr32Api;

/// <summary>
/// Plug and Play calls through cfgmgr32.dll.
/// </summary>
public static class CfgMgr32Api
{
    /// <summary>
    /// Reenumerates the device tree from its root, so that Plug and Play installs the best driver
    /// on every device, and returns when it is done.
    /// </summary>
    public static void ScanForHardwareChanges()
    {
        var result = CfgMgr32NativeMethods.CM_Locate_DevNodeW(out var rootDevInst, null,
            CfgMgr32NativeMethods.CM_LOCATE_DEVNODE_NORMAL);
        if (result == CfgMgr32NativeMethods.CR_SUCCESS)
        {
            result = CfgMgr32NativeMethods.CM_Reenumerate_DevNode(rootDevInst, CfgMgr32NativeMethods.CM_REENUMERATE_NORMAL);
        }

        if (result != CfgMgr32NativeMethods.CR_SUCCESS)
        {
            Logger.Error($"Scan for hardware changes failed with configuration manager code {result}.");
        }
    }
}
