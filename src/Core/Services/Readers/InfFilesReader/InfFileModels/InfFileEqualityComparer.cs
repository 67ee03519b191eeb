namespace Installer.Core.Services.Readers.InfFilesReader.InfFileModels;

/// <summary>
/// Two INF files are the same when their full paths are, ignoring case.
/// </summary>
public class InfFileEqualityComparer : IEqualityComparer<IInfFile>
{
    public bool Equals(IInfFile? x, IInfFile? y) =>
        ReferenceEquals(x, y) ||
        (x is not null && y is not null &&
         string.Equals(Path.GetFullPath(x.InfFilePath), Path.GetFullPath(y.InfFilePath), StringComparison.OrdinalIgnoreCase));

    public int GetHashCode(IInfFile obj) =>
        StringComparer.OrdinalIgnoreCase.GetHashCode(Path.GetFullPath(obj.InfFilePath));
}
