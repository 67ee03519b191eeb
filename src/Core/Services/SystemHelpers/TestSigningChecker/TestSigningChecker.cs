/*
 * Reads the system start options from the registry and looks for the TESTSIGNING option; any
 * failure gives null.
 */
using Installer.Core.Utilities.Logging;
using Microsoft.Win32;

namespace Installer.Core.Services.SystemHelpers.TestSigningChecker;

/// <summary>
/// Reads whether the system was started with the TESTSIGNING boot option.
/// </summary>
public class TestSigningChecker : ITestSigningChecker
{
    public bool? IsTestSigningEnabled()
    {
        try
        {
            using var controlKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control");

            // The check ignores case and looks for TESTSIGNING anywhere in the string; a missing
            // key or value gives null rather than false.
            return controlKey?.GetValue("SystemStartOptions") is string startOptions
                ? startOptions.Contains("TESTSIGNING", StringComparison.OrdinalIgnoreCase)
                : null;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, "Something went wrong while reading the test signing state.");
        }

        return null;
    }
}
