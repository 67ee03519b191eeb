using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;

/// <summary>
/// Finds the support assistant's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class IdsaPathFinder : IIdsaPathFinder
{
    private readonly IInstallerLocator _installerLocator;
    private readonly IFileLocator _fileLocator;

    public IdsaPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator)
    {
        _installerLocator = installerLocator;
        _fileLocator = fileLocator;
    }

    public string? GetIdsaComponentPath()
    {
        string? installerDirectory = _installerLocator.GetInstallerExeLocation();

        return installerDirectory is null
            ? null
            : _fileLocator.GetFiles(installerDirectory, Constants.IdsaInstallerFileName, 1).FirstOrDefault();
    }
}
