/*
 * Copies a folder's files, and optionally its subfolders, depth first into a target folder,
 * creating folders as needed. Any exception is logged and reported as false. Files copied before
 * the failure stay in place.
 */
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.GeneralHelpers.DirectoryHelpers.DirectoryCopier;

/// <summary>
/// Copies a folder's files, overwriting files of the same name, and its subfolders when asked.
/// </summary>
public class DirectoryCopier : IDirectoryCopier
{
    public bool Copy(DirectoryInfo source, DirectoryInfo target, bool recursive)
    {
        try
        {
            CopyDirectory(source, target, recursive);
            return true;
        }
        catch (Exception ex)
        {
            Logger.Exception(ex, $"Something went wrong while copying \"{source.FullName}\" to \"{target.FullName}\".");
        }

        return false;
    }

    private static void CopyDirectory(DirectoryInfo source, DirectoryInfo target, bool recursive)
    {
        // The target is created even when the source has no files, so an empty folder is still
        // copied. An existing target is kept as it is.
        Directory.CreateDirectory(target.FullName);

        foreach (var file in source.EnumerateFiles())
        {
            // Overwrite is on, so a target file of the same name is replaced.
            file.CopyTo(Path.Combine(target.FullName, file.Name), true);
        }

        if (!recursive)
        {
            return;
        }

        foreach (var subDirectory in source.EnumerateDirectories())
        {
            // Each subfolder recurses into the target subfolder of the same name, always
            // recursively.
            CopyDirectory(subDirectory, new DirectoryInfo(Path.Combine(target.FullName, subDirectory.Name)), true);
        }
    }
}
