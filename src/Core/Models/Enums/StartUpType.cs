namespace Installer.Core.Models.Enums;

/// <summary>
/// The program that started the installer.
/// </summary>
public enum StartUpType
{
    Unknown,
    ExplorerStarter,
    CmdStarter,
    PowerShell,
    StudioVisual
}
