using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Models.Results;
using Installer.Core.Resources.Languages;
using Installer.Core.Services.Collectors.DeviceBundleCollector;
using Installer.Core.Services.LoggingServices;
using Installer.Services.BehaviourExecutor;
using Installer.Services.BehaviourExecutor.DeviceOperationsDefiner.DeviceOperationExecutor.Executors.ExecutorHelpers;
using Xunit;

namespace Installer.Tests.Flow;

public class DriverOperationTests
{
    /// <summary>
    /// Neither operation can reach Windows here. The install stops before its first INF file:
    /// InstallInfOperation's install loop also brings the WPF main window forward, and loading that
    /// method fails on the absent PresentationFramework. The rollback stops at NewDevApi, on the
    /// absent setupapi.dll. Each surfaces as a DriverOperationException that the executor turns into
    /// a failure, after which a failed install runs its rollback; the details log shows the rollback
    /// reached each device, display devices first.
    /// </summary>
    [Theory]
    [InlineData(DeviceOperationType.Install, "PresentationFramework")]
    [InlineData(DeviceOperationType.Uninstall, "setupapi.dll")]
    public async Task DriverOperationRunsPerDeviceTypeAndRollsBackAFailedInstall(DeviceOperationType operation, string missingLibrary)
    {
        var container = FlowContainer.Build(FlowContainer.Device(DeviceType.Audio), FlowContainer.Device(DeviceType.Display));
        var bundles = await container.Resolve<IDeviceBundleCollector>().DisplayAndAudioDevicesSupportedByInstaller;

        var result = await container.Resolve<IBehaviourExecutor>().ExecuteBehaviourAsync(bundles, operation);

        Assert.Equal(OperationResult.Failure, Assert.IsType<DriverResult>(result).OperationResult);
        Assert.Contains(missingLibrary, result.Message);
        Assert.Equal(new[] { DeviceType.Display, DeviceType.Audio }
                .Select(type => string.Format(Lang.DriverRollback_RollbackSpecificDeviceMessage, $"{type} device", $"{type}\\1")),
            container.Resolve<IInstallationDetailsLogger>().InstallationDetails);
    }

    // Each result: S, F or C for its outcome, R when it asks for a reboot, then its Win32 code.
    [Theory]
    [InlineData("S,FR5,F7,C", OperationResult.Failure, 5, RebootType.Required)]
    [InlineData("SR,C", OperationResult.Cancelled, null, RebootType.Required)]
    [InlineData("", OperationResult.Success, null, RebootType.None)]
    public void FinalResultPrefersFailureThenCancellation(string results, OperationResult expected, int? code, RebootType reboot)
    {
        var operationResults = results.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(r => new DriverResult(
            r[0] switch { 'F' => OperationResult.Failure, 'C' => OperationResult.Cancelled, _ => OperationResult.Success },
            r.Contains('R') ? RebootType.Required : RebootType.None,
            int.TryParse(r.TrimStart('S', 'F', 'C', 'R'), out var c) ? c : null,
            r));

        var result = FlowContainer.Build().Resolve<IFinalResultGetter>().GetInstallerProcessResult(operationResults);

        Assert.Equal(new DriverResult(expected, reboot, code, expected == OperationResult.Failure ? "FR5" : result.Message), result);
    }
}
