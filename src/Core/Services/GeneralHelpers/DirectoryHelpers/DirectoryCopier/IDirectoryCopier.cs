namespace Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryCopier;

/// <summary>
/// Copies a folder.
/// </summary>
public interface IDirectoryCopier
{
    /// <summary>
    /// Copies the files of <paramref name="source"/>, and its subfolders when
    /// <paramref name="recursive"/>, into <paramref name="target"/>; returns whether all were copied.
    /// </summary>
    bool Copy(DirectoryInfo source, DirectoryInfo target, bool recursive);
}
