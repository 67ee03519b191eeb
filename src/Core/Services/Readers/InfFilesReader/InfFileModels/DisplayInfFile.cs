namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

/// <summary>
/// An INF file of the Display class.
/// </summary>
public class DisplayInfFile : InfFile
{
    public DisplayInfFile(string infFilePath, Version? version, string? @class, string? provider, IReadOnlyList<string> hardwareIds)
        : base(infFilePath, version, @class, provider, hardwareIds)
    {
    }
}
