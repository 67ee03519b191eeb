namespace Installer.Models;

/// <summary>
/// Texts of the warning dialog.
/// </summary>
public class WarningDialogBoxModel
{
    public string Header { get; init; } = string.Empty;

    public string Description { get; init; } = string.Empty;

    public bool IsOkButtonVisible { get; init; }
}
