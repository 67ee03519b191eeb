namespace Installer.Models.InstallationStages;

/// <summary>
/// State of the uninstall stage.
/// </summary>
public class UninstallModel
{
    public bool IsSelectionOfDevicesVisible { get; set; }

    public bool IsUninstallMessageVisible { get; set; }

    public string? UninstallDescription { get; set; }
}
