using Installer.Core.Models.Enums;

namespace Installer.Services.ApplicationServices.AppStartupDefiner;

/// <summary>
/// Which program started the installer.
/// </summary>
public interface IAppStartupTypeDefiner
{
    StartUpType StartUpMode { get; }
}
