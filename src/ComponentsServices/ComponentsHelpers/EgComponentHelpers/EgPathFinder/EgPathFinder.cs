using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;

/// <summary>
/// Finds the gaming power saver's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class EgPathFinder : IEgPathFinder
{
    private readonly IInstallerLocator _installerLocator;
    private readonly IFileLocator _fileLocator;

    public EgPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator)
    {
        _installerLocator = installerLocator;
        _fileLocator = fileLocator;
    }

    public string? GetPath()
    {
        string? installerDirectory = _installerLocator.GetInstallerExeLocation();

        return installerDirectory is null
            ? null
            : _fileLocator.GetFiles(installerDirectory, Constants.EgInstallerFileName, 1).FirstOrDefault();
    }
}
