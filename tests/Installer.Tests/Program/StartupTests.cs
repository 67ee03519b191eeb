/*
 * Checks the startup pipeline. Registered startup operations sort by their execution order into an
 * expected type sequence. The executor runs operations by order value and stops at a failing one
 * unless that operation ignores its result. The exit code selector turns Windows codes into
 * update-package codes only when a mup.xml file sits beside the installer.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Utilities.Logging;
using Installer.Services.ApplicationServices.AppCloser;
using Installer.Services.ApplicationServices.AppExitCodeSelector;
using Installer.Services.ApplicationServices.AppStartupDefiner;
using Installer.Services.ApplicationServices.AppStartupOperationsExecutor.OtherOperations;
using Installer.Services.ApplicationServices.AppStartupPreparer;
using Installer.Services.ApplicationServices.AppStartupPreparer.OtherOperations;
using Installer.Services.ApplicationServices.AppStartupPreparer.SecurityOperations;
using Xunit;

namespace Installer.Tests.Program;

public class StartupTests
{
    private readonly IContainer _container = ContainerConfig.Configure();

    [Fact]
    public void StartupOperations_AreRegisteredInTheOrderTheStartNeeds()
    {
        // Sorting by OperationExecutionOrder makes the check independent of registration order.
        var operations = _container.Resolve<IEnumerable<IStartupOperation>>()
            .OrderBy(o => o.OperationExecutionOrder)
            .Select(o => o.GetType());

        Assert.Equal(new[]
        {
            typeof(CommandLinePreparer), typeof(UiCulturePreparer), typeof(AppInstanceSecurer), typeof(LoggerPreparer),
            typeof(StartupInformer), typeof(AppLocationSecurer), typeof(AppCodeBaseLocationAdminSetter),
            typeof(ProcessPrioritySetter), typeof(InstallerSkinPreparer), typeof(SetupapiLoggingLevelSetter),
            typeof(NonInteractiveModeSetter), typeof(PerformanceCounter)
        }, operations);
    }

    [Theory]
    [InlineData(true, new[] { "first", "ignored", "last" }, true)]
    [InlineData(false, new[] { "first", "counted" }, false)]
    public async Task StartupOperationsExecutor_RunsInOrderAndStopsOnlyAtACountedFailure(bool ignoreFailure,
        string[] expectedRun, bool expectedResult)
    {
        // The logger is prepared with a path under a new random temp folder name before the
        // executor runs.
        Logger.PrepareLogger(new[] { Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Installer.log") });
        var run = new List<string>();
        // The array is given out of order (9, 5, 0), so the expected sequence first, middle, last
        // proves the executor sorts by order value.
        var operations = new IStartupOperation[]
        {
            new TestOperation("last", 9, true, run),
            new TestOperation(ignoreFailure ? "ignored" : "counted", 5, false, run, ignoreFailure),
            new TestOperation("first", 0, true, run)
        };
        // With ignoreFailure true, the failure at order 5 is passed over, last runs and the result
        // is true; with false, the run ends after counted and the result is false.
        var executor = new AppStartupOperationsExecutor(operations, _container.Resolve<IAppStartupTypeDefiner>(),
            _container.Resolve<IAppCloser>());

        Assert.Equal(expectedResult, await executor.ExecuteOperationsAsync());
        Assert.Equal(expectedRun, run);
    }

    [Theory]
    [InlineData(false, WinExitCodes.SuccessRebootRequired, true, (int)WinExitCodes.SuccessRebootRequired)]
    [InlineData(true, WinExitCodes.SuccessRebootRequired, false, (int)MupExitCodes.SuccessWithReboot)]
    [InlineData(true, WinExitCodes.SuccessRebootRequired, true, (int)MupExitCodes.NeedReboot)]
    [InlineData(true, WinExitCodes.VersionBlock, false, (int)MupExitCodes.AlreadyInstalled)]
    [InlineData(true, WinExitCodes.ERROR_RESTART_APPLICATION, true, (int)MupExitCodes.FatalError)]
    public void ExitCodeSelector_MapsToUpdatePackageCodesOnlyInMupMode(bool mupFileBesideInstaller, WinExitCodes exitCode,
        bool reboot, int expected)
    {
        // The update package's description file sits beside the installer, here the test assembly.
        var mupFile = Path.Combine(AppContext.BaseDirectory, "mup.xml");
        // Rows without the file expect the Windows code unchanged as an int, as in the first row.
        if (mupFileBesideInstaller)
        {
            File.WriteAllText(mupFile, "<package />");
        }

        try
        {
            // With the file present, SuccessRebootRequired maps to SuccessWithReboot when reboot
            // is false and to NeedReboot when it is true.
            Assert.Equal(expected, _container.Resolve<IAppExitCodeSelector>().GetExitCode(exitCode, reboot));
        }
        finally
        {
            // File.Delete does not throw when the file is absent, so this cleanup also holds for
            // rows that never wrote it.
            File.Delete(mupFile);
        }
    }

    /// <summary>
    /// Execute appends the operation's name before returning its fixed result, so the list shows
    /// exactly which operations ran and in what order.
    /// </summary>
    private sealed class TestOperation(string name, int order, bool result, List<string> run, bool ignoreResult = false)
        : IStartupOperationSync
    {
        public int OperationExecutionOrder => order;

        public bool IgnoreResult => ignoreResult;

        public bool Execute()
        {
            run.Add(name);
            return result;
        }
    }
}
