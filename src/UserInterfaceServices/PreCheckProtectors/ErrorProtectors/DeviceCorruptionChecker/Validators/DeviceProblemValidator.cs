/*
 * Tells whether any device in the collector's supported display and other device bundles reports a
 * nonzero problem code. It logs a warning for each such device before answering.
 */
using Installer.Core.Models.Enums;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Utilities.Logging;

namespace Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;

/// <summary>
/// A supported device is corrupted when it reports a device problem code.
/// </summary>
public class DeviceProblemValidator : IDeviceValidator
{
    private readonly IDeviceBundleCollector _deviceBundleCollector;

    public DeviceProblemValidator(IDeviceBundleCollector deviceBundleCollector)
    {
        _deviceBundleCollector = deviceBundleCollector;
    }

    public DeviceCorruptionType DeviceCorruptionType => DeviceCorruptionType.DeviceProblem;

    public async Task<bool> IsDeviceCorruptedAsync()
    {
        // The list is materialised so each problem device is logged once and then counted. A
        // problem code of 0 counts as no problem.
        var devicesWithProblem = (await _deviceBundleCollector.DisplayAndOtherDevicesSupportedByInstaller)
            .Select(bundle => bundle.Device)
            .Where(device => device.ProblemCode != 0)
            .ToList();

        foreach (var device in devicesWithProblem)
        {
            // A device with no display name is logged as NULL.
            Logger.Warning($"\"{device.DisplayName ?? "NULL"}\" reports device problem code {device.ProblemCode}.");
        }

        return devicesWithProblem.Count > 0;
    }
}
