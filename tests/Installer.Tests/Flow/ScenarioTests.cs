/*
 * Builds the installer's container over a chosen set of fake devices, then checks two things:
 * which operation the scenario pre-definer proposes, and whether the single registered device
 * validator reports corruption.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Services.UserInterfaceServices.PreCheckProtectors.ErrorProtectors.DeviceCorruptionChecker.Validators;
using Installer.Services.UserInterfaceServices.ScenarioPreDefiner;
using Xunit;

namespace Installer.Tests.Flow;

public class ScenarioTests
{
    /// <summary>
    /// The Uninstall row passes no versions, so displayDrivers is an empty array and only the audio
    /// device is present.
    /// </summary>
    [Theory]
    [InlineData(DeviceOperationType.Repair, "2.0.0.0")]
    [InlineData(DeviceOperationType.NewInstallation, "1.0.0.0")]
    [InlineData(DeviceOperationType.Uninstall)]
    public async Task ScenarioFollowsTheDriversOfTheSupportedDisplayDevices(DeviceOperationType expected, params string?[] displayDrivers)
    {
        // An audio device running the installer's driver never counts; the last display device has a problem.
        var devices = displayDrivers.Select((version, i) => FlowContainer.Device(DeviceType.Display, version,
                i == displayDrivers.Length - 1 ? 43 : 0))
            .Append(FlowContainer.Device(DeviceType.Audio))
            .ToArray();
        var container = FlowContainer.Build(devices);

        Assert.Equal(expected, await container.Resolve<IScenarioPreDefiner>().GetPotentialScenarioAsync());
        // Every row with at least one display device gives its last one the problem value, so
        // corruption is expected in all rows except the empty Uninstall row.
        Assert.Equal(displayDrivers.Length > 0,
            await container.Resolve<IEnumerable<IDeviceValidator>>().Single().IsDeviceCorruptedAsync());
    }
}
