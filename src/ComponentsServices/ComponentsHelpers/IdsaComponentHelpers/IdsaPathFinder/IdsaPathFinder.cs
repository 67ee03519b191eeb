using Installer.Core.Services.Locators.FileLocator;
using Installer.Core.Services.Locators.InstallerLocator;
using Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.BundledFilePathFinder;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.IdsaComponentHelpers.IdsaPathFinder;

/// <summary>
/// Finds the support assistant's installer in the installer's folder tree; null when it is not
/// bundled.
/// </summary>
public class IdsaPathFinder : BundledFilePathFinder, IIdsaPathFinder
{
    public IdsaPathFinder(IInstallerLocator installerLocator, IFileLocator fileLocator) : base(installerLocator, fileLocator)
    {
    }

    public string? GetIdsaComponentPath() => FindBundledFile(Constants.IdsaInstallerFileName);
}
