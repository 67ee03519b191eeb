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

    [Fact]
    public void FinalResultOfManyKeepsTheFirstFailureAndAnyReboot()
    {
        var results = new[]
        {
            new DriverResult(OperationResult.Success, RebootType.None, null, "first"),
            new DriverResult(OperationResult.Failure, RebootType.Required, 5, "second"),
            new DriverResult(OperationResult.Failure, RebootType.None, 7, "third"),
            new DriverResult(OperationResult.Cancelled, RebootType.None, null, "fourth")
        };

        var result = FlowContainer.Build().Resolve<IFinalResultGetter>().GetInstallerProcessResult(results);

        Assert.Equal(new DriverResult(OperationResult.Failure, RebootType.Required, 5, "second"), result);
    }
}
