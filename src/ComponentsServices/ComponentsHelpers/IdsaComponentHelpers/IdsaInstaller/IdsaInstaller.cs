/*
 * Hands the support assistant's installer path to the file installer with /quiet and /norestart
 * and returns its result; for an .msi path these follow msiexec's own /i and /qn switches.
 */
using Installer.Core.Models.Results;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaInstaller;

/// <summary>
/// Installs the support assistant silently from its installer file.
/// </summary>
public class IdsaInstaller : IIdsaInstaller
{
    private const string QuietSwitch = "/quiet";
    private const string NoRestartSwitch = "/norestart";

    private readonly IFileInstaller _fileInstaller;

    public IdsaInstaller(IFileInstaller fileInstaller)
    {
        _fileInstaller = fileInstaller;
    }

    public IOperationResult Install(string installerPath) =>
        _fileInstaller.Install(installerPath, QuietSwitch, NoRestartSwitch);
}
