namespace Installer.Models.Enums;

/// <summary>
/// The main window's background: the image, or the video.
/// </summary>
public enum BackgroundType
{
    Static,
    Dynamic
}
