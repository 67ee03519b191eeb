using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.Services.InstallationHelpers.InstallationStatusInformer;

/// <summary>
/// Raises <see cref="StatusChanged"/> for every status the installation reports and logs it.
/// </summary>
public class InstallationStatusInformer : IInstallationStatusInformer
{
    public event Action<InstallationStatus, string[]>? StatusChanged;

    public void NotifyObservers(InstallationStatus status, params string[] details)
    {
        Logger.Message($"Installation status: {status} {string.Join(", ", details)}".TrimEnd());
        StatusChanged?.Invoke(status, details);
    }
}
