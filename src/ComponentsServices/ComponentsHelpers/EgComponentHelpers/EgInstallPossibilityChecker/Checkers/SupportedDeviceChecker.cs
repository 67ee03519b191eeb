/*
 * An install-possibility check for the gaming power saver: it awaits the collected display and
 * other devices the installer supports and asks the support definer about each one, stopping at
 * the first supported device.
 */
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgSupportDefiner;

namespace Installer.Services.ComponentsServices.ComponentsHelpers.EgComponentHelpers.EgInstallPossibilityChecker.Checkers;

/// <summary>
/// Allows the gaming power saver when at least one device the installer supports supports it too.
/// </summary>
public class SupportedDeviceChecker : IEgInstallPossibilityChecker
{
    private readonly IDeviceBundleCollector _deviceBundleCollector;
    private readonly IEgSupportDefiner _egSupportDefiner;

    public SupportedDeviceChecker(IDeviceBundleCollector deviceBundleCollector, IEgSupportDefiner egSupportDefiner)
    {
        _deviceBundleCollector = deviceBundleCollector;
        _egSupportDefiner = egSupportDefiner;
    }

    /// <summary>
    /// The installer path is not used. An empty device list gives false, and any exception from the
    /// await or the definer reaches the caller.
    /// </summary>
    public async Task<bool> IsPossibleAsync(string installerPath) =>
        (await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller)
        .Any(bundle => _egSupportDefiner.IsSupported(bundle.Device));
}
