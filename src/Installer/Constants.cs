namespace Installer;

/// <summary>
/// Names and values the installer's services share.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The stage the auto-install mode starts at; the installer is started after a reboot with
    /// <c>/autoinstall</c> followed by it.
    /// </summary>
    public const string AutoInstallMode_InstallationStage_StartInstallation = "StartInstallation";

    /// <summary>
    /// Folder of the update package that the driver folders are copied into.
    /// </summary>
    public const string MupPackageDriverSubDirectory = "Drivers";

    /// <summary>
    /// Folder under Program Files where the control center is installed.
    /// </summary>
    public const string IntelFolderSubPath = "GraphicsSoftware";

    /// <summary>
    /// The control center's executable.
    /// </summary>
    public const string IgccNextFileName = "ControlCenter.exe";

    /// <summary>
    /// The launcher the lite control center installer puts in place of the executable.
    /// </summary>
    public const string IgccNextLauncherFileName = "ControlCenterLauncher.exe";

    /// <summary>
    /// A control center installer smaller than this is the lite one, which downloads the rest.
    /// </summary>
    public const long IgccNextLiteSizeInBytesDiscriminator = 50L * 1024 * 1024;

    /// <summary>
    /// The support assistant's installer, bundled in the installer's folder tree.
    /// </summary>
    public const string IdsaInstallerFileName = "SupportAssistantInstaller.exe";

    /// <summary>
    /// The improvement program's installer, bundled in the installer's folder tree.
    /// </summary>
    public const string IdcaInstallerFileName = "ImprovementProgramInstaller.msi";

    /// <summary>
    /// The control center's installer, bundled in the installer's folder tree.
    /// </summary>
    public const string IgccNextInstallerFileName = "ControlCenterInstaller.exe";

    /// <summary>
    /// The gaming power saver's installer, bundled in the installer's folder tree.
    /// </summary>
    public const string EgInstallerFileName = "GamingPowerSaverInstaller.exe";
}
