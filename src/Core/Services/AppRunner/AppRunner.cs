/*
 * Returns once the program is launched, without waiting or reading an exit code; any exception is
 * logged and turned into false.
 */
using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.AppRunner;

/// <summary>
/// Starts a program through the shell.
/// </summary>
public class AppRunner : IAppRunner
{
    public bool Run(string appPath, params string[] arguments)
    {
        try
        {
            var startInfo = new ProcessStartInfo(appPath) { UseShellExecute = true };
            foreach (var argument in arguments)
            {
                startInfo.ArgumentList.Add(argument);
            }

            Logger.Message($"Starting \"{appPath}\".");
            // Disposing the Process object releases it but leaves the program running; with shell
            // execution Start can return null, which still returns true.
            using var process = Process.Start(startInfo);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while starting \"{appPath}\".");
        }

        return false;
    }
}
