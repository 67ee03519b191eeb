using System.Diagnostics;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

/// <summary>
/// Starts the file as a process with the arguments and waits for it to exit.
/// </summary>
public class CommandLineInstaller : ICommandLineInstaller
{
    public int Install(string filePath, params string[] additionalParams)
    {
        Logger.Message($"Running \"{filePath}\" {string.Join(' ', additionalParams)}.");

        using Process process = Process.Start(filePath, additionalParams);
        process.WaitForExit();

        Logger.Message($"\"{filePath}\" exited with code {process.ExitCode}.");
        return process.ExitCode;
    }
}
