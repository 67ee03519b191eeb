using Installer.Core.Services.SystemHelpers.MediaPlayerExistenceChecker;
using Installer.Models.Enums;

namespace Installer.Services.UserInterfaceServices.ViewModelServices.GeneralViewModel.BackgroundTypeSelector;

/// <summary>
/// The video background when the media player that plays it exists, else the image.
/// </summary>
public class BackgroundTypeSelector : IBackgroundTypeSelector
{
    private readonly IMediaPlayerExistenceChecker _mediaPlayerExistenceChecker;

    public BackgroundTypeSelector(IMediaPlayerExistenceChecker mediaPlayerExistenceChecker)
    {
        _mediaPlayerExistenceChecker = mediaPlayerExistenceChecker;
    }

    public Task<BackgroundType> SelectAsync() =>
        Task.FromResult(_mediaPlayerExistenceChecker.MediaPlayerExists() ? BackgroundType.Dynamic : BackgroundType.Static);
}
