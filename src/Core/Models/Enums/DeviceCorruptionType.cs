namespace Installer.Core.Models.Enums;

/// <summary>
/// Kinds of corruption a device validator detects.
/// </summary>
public enum DeviceCorruptionType
{
    DeviceProblem
}
