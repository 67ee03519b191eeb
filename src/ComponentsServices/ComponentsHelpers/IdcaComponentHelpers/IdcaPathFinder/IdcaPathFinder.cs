using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.BundledFilePathFinder;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdcaComponentHelpers.IdcaPathFinder;

/// <summary>
/// Finds the improvement program's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class IdcaPathFinder : BundledFilePathFinder, IIdcaPathFinder
{
    public IdcaPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator) : base(installerLocator, fileLocator)
    {
    }

    public string? GetIdcaComponentPath() => FindBundledFile(Constants.IdcaInstallerFileName);
}
