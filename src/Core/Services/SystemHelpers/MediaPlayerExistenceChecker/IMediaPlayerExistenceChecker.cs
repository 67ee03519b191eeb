namespace Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker;

/// <summary>
/// Whether the system media player, which plays the video background, is installed.
/// </summary>
public interface IMediaPlayerExistenceChecker
{
    bool MediaPlayerExists();
}
