using System.Runtime.InteropServices;
using System.Text;

namespace Installer.Core.WindowsApi.MsiApi;

/// <summary>
/// The msi.dll functions the installer calls.
/// </summary>
internal static class MsiNativeMethods
{
    public const uint ERROR_SUCCESS = 0x0;
    public const uint ERROR_MORE_DATA = 0xEA;

    /// <summary>
    /// Opens the package without looking at what is installed on the machine.
    /// </summary>
    public const uint MSIOPENPACKAGEFLAGS_IGNOREMACHINESTATE = 0x1;

    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    public static extern uint MsiOpenPackageExW(string szPackagePath, uint dwOptions, out IntPtr hProduct);

    [DllImport("msi.dll", CharSet = CharSet.Unicode)]
    public static extern uint MsiGetProductPropertyW(IntPtr hProduct, string szProperty, StringBuilder? lpValueBuf,
        ref uint pcchValueBuf);

    [DllImport("msi.dll")]
    public static extern uint MsiCloseHandle(IntPtr hAny);
}
