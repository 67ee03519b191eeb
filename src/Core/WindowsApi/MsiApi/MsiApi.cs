using System.ComponentModel;
using System.Text;

namespace Installer.Core.WindowsApi.MsiApi;

/// <summary>
/// Reads Windows Installer packages through msi.dll.
/// </summary>
public static class MsiApi
{
    /// <summary>
    /// A property of the package's Property table, such as ProductName or ProductVersion. Throws a
    /// <see cref="Win32Exception"/> when the package or the property cannot be read.
    /// </summary>
    public static string ReadProductProperty(string packagePath, string property)
    {
        ThrowOnError(MsiNativeMethods.MsiOpenPackageExW(packagePath, MsiNativeMethods.MSIOPENPACKAGEFLAGS_IGNOREMACHINESTATE,
            out var product));
        try
        {
            // Without a buffer, the call only tells the value's length.
            uint length = 0;
            var result = MsiNativeMethods.MsiGetProductPropertyW(product, property, null, ref length);
            ThrowOnError(result == MsiNativeMethods.ERROR_MORE_DATA ? MsiNativeMethods.ERROR_SUCCESS : result);
            var value = new StringBuilder((int)++length);
            ThrowOnError(MsiNativeMethods.MsiGetProductPropertyW(product, property, value, ref length));

            return value.ToString();
        }
        finally
        {
            MsiNativeMethods.MsiCloseHandle(product);
        }
    }

    private static void ThrowOnError(uint result)
    {
        if (result != MsiNativeMethods.ERROR_SUCCESS)
        {
            throw new Win32Exception((int)result);
        }
    }
}
