/*
 * Holds, unchanged after construction, the path, DriverVer version, Class, Provider and hardware
 * ids read from an INF file; DisplayInfFile derives from it to mark Display-class files.
 */
namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

/// <summary>
/// What the installer read from a driver INF file.
/// </summary>
public class InfFile : IInfFile
{
    public InfFile(string infFilePath, Version? version, string? @class, string? provider, IReadOnlyList<string> hardwareIds)
    {
        InfFilePath = infFilePath;
        Version = version;
        Class = @class;
        Provider = provider;
        HardwareIds = hardwareIds;
    }

    public string InfFilePath { get; }

    public Version? Version { get; }

    public string? Class { get; }

    public string? Provider { get; }

    public IReadOnlyList<string> HardwareIds { get; }
}
