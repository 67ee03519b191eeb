using Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

namespace Installer.Core.Services.Readers.InfFilesReader;

/// <summary>
/// Reads INF files.
/// </summary>
public interface IInfFileReader
{
    /// <summary>
    /// A <see cref="DisplayInfFile"/> for the Display class; null when the file cannot be read.
    /// </summary>
    IInfFile? Read(string infFilePath);
}
