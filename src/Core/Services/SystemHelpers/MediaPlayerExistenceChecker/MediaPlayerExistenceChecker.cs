namespace Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker;

/// <summary>
/// Looks for the system media player's executable in both program files folders.
/// </summary>
public class MediaPlayerExistenceChecker : IMediaPlayerExistenceChecker
{
    public bool MediaPlayerExists() =>
        new[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 }
            .Select(Environment.GetFolderPath)
            .Where(folder => folder.Length > 0)
            .Any(folder => File.Exists(Path.Combine(folder, "Windows Media Player", "wmplayer.exe")));
}
