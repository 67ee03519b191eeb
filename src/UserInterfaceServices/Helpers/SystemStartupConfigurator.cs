using Installer.Core.Models.Enums;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Core.Utilities.Logging;
using Microsoft.Win32;

namespace Installer.Services.UserInterfaceServices.Helpers;

/// <summary>
/// Registers programs to run once at the next sign-in, as RunOnce entries of the local machine.
/// </summary>
public class SystemStartupConfigurator : ISystemStartupConfigurator
{
    private const string RunOnceKeyPath = @"Software\Microsoft\Windows\CurrentVersion\RunOnce";
    private const string AutoInstallEntryName = "GraphicsDriverInstallerAutoInstall";
    private const string AutoInstallSwitch = "/autoinstall";

    private readonly IInstallerLocator _installerLocator;

    public SystemStartupConfigurator(IInstallerLocator installerLocator)
    {
        _installerLocator = installerLocator;
    }

    /// <summary>
    /// The operation itself is not passed on: the auto-install start runs the update stage, which
    /// decides it again.
    /// </summary>
    public Task<bool> ConfigureRunOnceTaskForAutoInstallAsync(DeviceOperationType deviceOperationType, string autoInstallStage,
        params string[] additionalParams)
    {
        var installerPath = _installerLocator.GetInstallerExeLocationWithFileName();
        if (installerPath is null)
        {
            Logger.Error("The installer's path is unknown; the auto installation cannot be scheduled.");
            return Task.FromResult(false);
        }

        Logger.Message($"Scheduling the \"{deviceOperationType}\" operation to start after the reboot.");
        return Task.FromResult(WriteRunOnceEntry(AutoInstallEntryName,
            CreateAutoInstallCommandLine(installerPath, autoInstallStage, additionalParams)));
    }

    public bool ConfigureRunOnceForApp(string appPath, params string[] additionalParams) =>
        WriteRunOnceEntry(Path.GetFileNameWithoutExtension(appPath), CreateCommandLine(appPath, additionalParams));

    /// <summary>
    /// The installer started in auto-install mode at the stage, with the extra switches.
    /// </summary>
    public static string CreateAutoInstallCommandLine(string installerPath, string autoInstallStage, params string[] additionalParams) =>
        CreateCommandLine(installerPath, new[] { AutoInstallSwitch, autoInstallStage }.Concat(additionalParams));

    /// <summary>
    /// The program's path is quoted, and so is each argument with a space.
    /// </summary>
    private static string CreateCommandLine(string appPath, IEnumerable<string> arguments) =>
        string.Join(' ', arguments.Select(a => a.Contains(' ') ? $"\"{a}\"" : a).Prepend($"\"{appPath}\""));

    private static bool WriteRunOnceEntry(string entryName, string commandLine)
    {
        try
        {
            using var runOnceKey = Registry.LocalMachine.CreateSubKey(RunOnceKeyPath);
            runOnceKey.SetValue(entryName, commandLine, RegistryValueKind.String);
            Logger.Message($"Registered \"{commandLine}\" to run once at the next sign-in.");
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while registering \"{commandLine}\" to run once.");
        }

        return false;
    }
}
