using Installer.Core.Services.Locators.InstallerLocator;

namespace Installer.Core.Services.Locators.MupFileLocator;

/// <summary>
/// Finds the update package description file, which has a fixed name, in the installer's folder.
/// </summary>
public class MupFileLocator : IMupFileLocator
{
    private const string MupFileName = "mup.xml";

    private readonly IInstallerLocator _installerLocator;

    public MupFileLocator(IInstallerLocator installerLocator)
    {
        _installerLocator = installerLocator;
    }

    public string? Locate()
    {
        var installerDirectory = _installerLocator.GetInstallerExeLocation();
        if (installerDirectory is null)
        {
            return null;
        }

        var mupFilePath = Path.Combine(installerDirectory, MupFileName);
        return File.Exists(mupFilePath) ? mupFilePath : null;
    }
}
