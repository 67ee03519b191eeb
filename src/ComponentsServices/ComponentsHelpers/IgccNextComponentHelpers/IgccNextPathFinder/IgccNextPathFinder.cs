using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.BundledFilePathFinder;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IgccNextComponentHelpers.IgccNextPathFinder;

/// <summary>
/// Finds the control center's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class IgccNextPathFinder : BundledFilePathFinder, IIgccNextPathFinder
{
    public IgccNextPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator) : base(installerLocator, fileLocator)
    {
    }

    public string? GetPath() => FindBundledFile(Constants.IgccNextInstallerFileName);
}
