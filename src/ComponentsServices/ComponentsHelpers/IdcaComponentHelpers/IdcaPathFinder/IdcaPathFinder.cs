using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;

/// <summary>
/// Finds the improvement program's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class IdcaPathFinder : IIdcaPathFinder
{
    private readonly IInstallerLocator _installerLocator;
    private readonly IFileLocator _fileLocator;

    public IdcaPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator)
    {
        _installerLocator = installerLocator;
        _fileLocator = fileLocator;
    }

    public string? GetIdcaComponentPath()
    {
        string? installerDirectory = _installerLocator.GetInstallerExeLocation();

        return installerDirectory is null
            ? null
            : _fileLocator.GetFiles(installerDirectory, Constants.IdcaInstallerFileName, 1).FirstOrDefault();
    }
}
