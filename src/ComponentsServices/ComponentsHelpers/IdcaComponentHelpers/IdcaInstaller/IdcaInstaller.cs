using Installer.Core.Models.Results;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaInstaller;

/// <summary>
/// Installs the improvement program silently from its installer file.
/// </summary>
public class IdcaInstaller : IIdcaInstaller
{
    /// <summary>
    /// An msiexec switch; the MSI installer already runs the package without user interface.
    /// </summary>
    private const string NoRestartSwitch = "/norestart";

    private readonly IFileInstaller _fileInstaller;

    public IdcaInstaller(IFileInstaller fileInstaller)
    {
        _fileInstaller = fileInstaller;
    }

    public IOperationResult Install(string installerPath) => _fileInstaller.Install(installerPath, NoRestartSwitch);
}
