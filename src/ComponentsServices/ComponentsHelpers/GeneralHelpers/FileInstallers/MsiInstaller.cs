/*
 * Used by the file installer for .msi files: puts msiexec's install and no-UI switches before the
 * caller's switches and returns msiexec's exit code unchanged for the caller to map.
 */
namespace Installer.Services.ComponentsServices.ComponentsHelpers.GeneralHelpers.FileInstallers;

/// <summary>
/// Installs an .msi package through msiexec, without any user interface.
/// </summary>
public class MsiInstaller : IMsiInstaller
{
    private const string MsiExecFileName = "msiexec";
    private const string InstallSwitch = "/i";
    private const string NoUserInterfaceSwitch = "/qn";

    private readonly ICommandLineInstaller _commandLineInstaller;

    public MsiInstaller(ICommandLineInstaller commandLineInstaller)
    {
        _commandLineInstaller = commandLineInstaller;
    }

    /// <summary>
    /// For example, x.msi with /norestart runs msiexec /i x.msi /qn /norestart.
    /// </summary>
    public int Install(string filePath, params string[] additionalParams) =>
        _commandLineInstaller.Install(MsiExecFileName,
            [InstallSwitch, filePath, NoUserInterfaceSwitch, .. additionalParams]);
}
