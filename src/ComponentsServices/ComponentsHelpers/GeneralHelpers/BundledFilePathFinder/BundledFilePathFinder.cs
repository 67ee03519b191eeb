using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.BundledFilePathFinder;

/// <summary>
/// Finds an add-on's installer file by its name in the installer's folder tree.
/// </summary>
public abstract class BundledFilePathFinder
{
    private readonly IInstallerLocator _installerLocator;
    private readonly IFileLocator _fileLocator;

    protected BundledFilePathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator)
    {
        _installerLocator = installerLocator;
        _fileLocator = fileLocator;
    }

    /// <summary>
    /// Null when the file is not bundled.
    /// </summary>
    protected string? FindBundledFile(string fileName)
    {
        string? installerDirectory = _installerLocator.GetInstallerExeLocation();

        return installerDirectory is null
            ? null
            : _fileLocator.GetFiles(installerDirectory, fileName, 1).FirstOrDefault();
    }
}
