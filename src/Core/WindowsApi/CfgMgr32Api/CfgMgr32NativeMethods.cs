/*
 * P/Invoke declarations for cfgmgr32.dll; CfgMgr32Api locates the root device node and then
 * reenumerates it, comparing each returned code with CR_SUCCESS.
 */
using System.Runtime.InteropServices;

namespace Installer.Core.WindowsApi.CfgMgr32Api;

/// <summary>
/// The cfgmgr32.dll functions the installer calls.
/// </summary>
internal static class CfgMgr32NativeMethods
{
    /// <summary>
    /// Each CM_ function here returns a CONFIGRET code, and any value other than this one is a
    /// failure.
    /// </summary>
    public const uint CR_SUCCESS = 0x0;
    public const uint CM_LOCATE_DEVNODE_NORMAL = 0x0;

    /// <summary>
    /// Synchronous reenumeration.
    /// </summary>
    public const uint CM_REENUMERATE_NORMAL = 0x0;

    /// <summary>
    /// A bit of the status that CM_Get_DevNode_Status writes, tested with a bitwise AND.
    /// </summary>
    public const uint DN_HAS_PROBLEM = 0x400;

    [DllImport("cfgmgr32.dll", CharSet = CharSet.Unicode)]
    public static extern uint CM_Locate_DevNodeW(out uint devInst, string? deviceId, uint flags);

    [DllImport("cfgmgr32.dll")]
    public static extern uint CM_Reenumerate_DevNode(uint devInst, uint flags);

    [DllImport("cfgmgr32.dll")]
    public static extern uint CM_Get_DevNode_Status(out uint status, out uint problemNumber, uint devInst, uint flags);
}
