/*
 * Runs the control center's installer through the file installer with /silent only; exit code 3010
 * or 1641 becomes a success needing a restart, and any other nonzero code a failure.
 */
using Installer.Core.Models.Results;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextInstaller;

/// <summary>
/// Installs the control center silently from its installer file.
/// </summary>
public class IgccNextInstaller : IIgccNextInstaller
{
    private const string SilentSwitch = "/silent";

    private readonly IFileInstaller _fileInstaller;

    public IgccNextInstaller(IFileInstaller fileInstaller)
    {
        _fileInstaller = fileInstaller;
    }

    public IOperationResult Install(string installerPath) => _fileInstaller.Install(installerPath, SilentSwitch);
}
