/*
 * Runs the gaming power saver's installer file through the general file installer with quiet and
 * no-restart switches, on a thread-pool thread so callers can await it.
 */
using Installer.Core.Models.Results;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstaller;

/// <summary>
/// Installs the gaming power saver silently from its installer file.
/// </summary>
public class EgInstaller : IEgInstaller
{
    /// <summary>
    /// Passed to the installer file as command-line switches, asking it to show no UI and not to
    /// restart the system on its own.
    /// </summary>
    private const string QuietSwitch = "/quiet";
    private const string NoRestartSwitch = "/norestart";

    private readonly IFileInstaller _fileInstaller;

    public EgInstaller(IFileInstaller fileInstaller)
    {
        _fileInstaller = fileInstaller;
    }

    public Task<IOperationResult> InstallAsync(string installerPath) =>
        Task.Run(() => _fileInstaller.Install(installerPath, QuietSwitch, NoRestartSwitch));
}
