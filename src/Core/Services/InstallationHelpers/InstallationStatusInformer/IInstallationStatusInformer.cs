using Installer.Core.Models.Enums;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;

/// <summary>
/// Tells its observers which step the installation is in.
/// </summary>
public interface IInstallationStatusInformer
{
    /// <summary>
    /// Raised with the status and its details on every notification.
    /// </summary>
    event Action<InstallationStatus, string[]>? StatusChanged;

    void NotifyObservers(InstallationStatus status, params string[] details);
}
