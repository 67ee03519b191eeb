namespace Installer.Core.Models.Enums;

/// <summary>
/// Device classes the installer handles; one driver executor runs per type.
/// </summary>
public enum DeviceType
{
    Display,
    Audio
}
