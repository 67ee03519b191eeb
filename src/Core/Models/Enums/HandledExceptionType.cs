namespace Installer.Core.Models.Enums;

/// <summary>
/// Errors the installer shows on its error stage.
/// </summary>
public enum HandledExceptionType
{
    UnknownError,
    NeitherSupportedDevicePresentNorDriverUsedByInstaller
}
