using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.BundledFilePathFinder;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgPathFinder;

/// <summary>
/// Finds the gaming power saver's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class EgPathFinder : BundledFilePathFinder, IEgPathFinder
{
    public EgPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator) : base(installerLocator, fileLocator)
    {
    }

    public string? GetPath() => FindBundledFile(Constants.EgInstallerFileName);
}
