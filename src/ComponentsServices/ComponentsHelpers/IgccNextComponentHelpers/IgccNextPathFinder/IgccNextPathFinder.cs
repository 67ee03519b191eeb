using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;

/// <summary>
/// Finds the control center's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class IgccNextPathFinder : IIgccNextPathFinder
{
    private readonly IInstallerLocator _installerLocator;
    private readonly IFileLocator _fileLocator;

    public IgccNextPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator)
    {
        _installerLocator = installerLocator;
        _fileLocator = fileLocator;
    }

    public string? GetPath()
    {
        string? installerDirectory = _installerLocator.GetInstallerExeLocation();

        return installerDirectory is null
            ? null
            : _fileLocator.GetFiles(installerDirectory, Constants.IgccNextInstallerFileName, 1).FirstOrDefault();
    }
}
