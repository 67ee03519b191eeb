namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

/// <summary>
/// What the installer reads from a driver INF file.
/// </summary>
public interface IInfFile
{
    string InfFilePath { get; }

    /// <summary>
    /// The version from DriverVer; null when missing or malformed.
    /// </summary>
    Version? Version { get; }

    /// <summary>
    /// The Class of the [Version] section, e.g. Display.
    /// </summary>
    string? Class { get; }

    string? Provider { get; }

    /// <summary>
    /// Hardware ids of the models the file supports, upper case.
    /// </summary>
    IReadOnlyList<string> HardwareIds { get; }
}
