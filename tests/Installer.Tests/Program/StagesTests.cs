/*
 * Checks how the main window view model shows stages. Before-display tasks run in order while the
 * stage is not yet current, after-display tasks run once it is, and a stage shown by a before-task
 * is kept. Also checks that the terms stage forwards to its preferred stage, and how the finish
 * stage picks its header, description, buttons and bar step from the operation and the driver
 * result. TestStage writes each task's name and visibility into a list the test owns. All stage
 * tests share MainWindowViewModel.Instance.
 */
using Autofac;
using Installer.Core.Models.Enums;
using Installer.Core.Resources.Languages;
using Installer.Core.Utilities;
using Installer.Models.InstallationStages;
using Installer.Services.ComponentsServices.ComponentsCollector.ComponentModels.BlankGfxDriver;
using Installer.ViewModels;
using Installer.ViewModels.InstallerStages;
using Installer.ViewModels.InstallerStages.Interfaces;
using Xunit;

namespace Installer.Tests.Program;

public class StagesTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets a fresh container; only
    /// the finish-stage theory uses it.
    /// </summary>
    private readonly IContainer _container = ContainerConfig.Configure();

    [Fact]
    public async Task DisplayStage_RunsTheTasksBeforeInOrderThenShowsTheStageThenRunsTheTasksAfter()
    {
        var run = new List<string>();
        var stage = new TestStage(run);

        await MainWindowViewModel.Instance.DisplayStageAsync(stage);

        // Both before-tasks are recorded as hidden, so they ran before the stage became current,
        // and the after-task is recorded as shown.
        Assert.Equal(new[] { "before 1: hidden", "before 2: hidden", "after: shown" }, run);
        Assert.Same(stage, MainWindowViewModel.Instance.CurrentStage);
    }

    [Fact]
    public async Task DisplayStage_KeepsTheStageThatATaskBeforeDisplayingShowedInstead()
    {
        var replacement = new TestStage(new List<string>());
        // The second before-task of stage displays replacement first; the test requires that the
        // outer stage does not then overwrite it as current.
        var stage = new TestStage(new List<string>(), replacement);

        await MainWindowViewModel.Instance.DisplayStageAsync(stage);

        Assert.Same(replacement, MainWindowViewModel.Instance.CurrentStage);
    }

    [Fact]
    public async Task TermsStage_AgreeDisplaysThePreferredStage()
    {
        var preferredStage = new TestStage(new List<string>());

        await new TermsAndConditionsStageViewModel(preferredStage).AgreeTermsCmd.ExecuteAsync();

        Assert.Same(preferredStage, MainWindowViewModel.Instance.CurrentStage);
    }

    [Theory]
    [InlineData(DeviceOperationType.Install, OperationResult.Success, "OperationCompleteView_InstallComplete_Header", "OperationCompleteView_UpdateComplete_Description")]
    [InlineData(DeviceOperationType.Repair, OperationResult.Success, "OperationCompleteView_RepairComplete_Header", "OperationCompleteView_RepairComplete_Description")]
    [InlineData(DeviceOperationType.CleanInstall, OperationResult.Success, "OperationCompleteView_InstallComplete_Header", "OperationCompleteView_StartOverComplete_Description")]
    [InlineData(DeviceOperationType.Uninstall, OperationResult.Success, "OperationCompleteView_UninstallComplete_Header", "OperationCompleteView_UninstallComplete_Description")]
    [InlineData(DeviceOperationType.Install, OperationResult.Failure, "ExceptionView_InstallationFailedHeader", "InstallationFailed_Message")]
    [InlineData(DeviceOperationType.Repair, OperationResult.Failure, "ExceptionView_RepairFailedHeader", "ExceptionView_RepairFailedDescription")]
    [InlineData(DeviceOperationType.CleanInstall, OperationResult.Failure, "ExceptionView_InstallationFailedHeader", "InstallationFailed_Message")]
    [InlineData(DeviceOperationType.Uninstall, OperationResult.Failure, "ExceptionView_UninstallationFailedHeader", "UninstallationFailed_Message")]
    public void FinishStage_HeaderAndDescriptionFollowTheOperationAndTheDriverResult(DeviceOperationType operation,
        OperationResult driverResult, string headerKey, string descriptionKey)
    {
        // A blank graphics driver component stands in for the installed driver, and its result
        // drives the finish view.
        var gfxDriverComponent = _container.Resolve<IGfxBlankComponent>().Create();
        // Only the operation result varies between rows; the reboot type is fixed at none.
        gfxDriverComponent.ComponentResult = ResultHelpers.GetDriverResult(driverResult, RebootType.None, null);

        // Install and CleanInstall share the install header on success but differ in description;
        // on failure they share both keys.
        var finishStage = new OperationFinishStageViewModel(new OperationFinishPayLoad
        {
            DeviceOperationType = operation,
            Components = new[] { gfxDriverComponent }
        });

        var succeeded = driverResult == OperationResult.Success;
        Assert.Equal(Lang.ResourceManager.GetString(headerKey), finishStage.Model.Header);
        // StartsWith lets the description carry more text after the resource string.
        Assert.StartsWith(Lang.ResourceManager.GetString(descriptionKey)!, finishStage.Model.Description);
        Assert.Equal(succeeded, finishStage.Model.IsFinishBtnVisible);
        // On failure, both the close and error-log buttons must be visible; on success, at least
        // one of them must be hidden.
        Assert.Equal(!succeeded, finishStage.Model.IsCloseBtnVisible && finishStage.Model.IsErrorLogBtnVisible);
        Assert.Equal(succeeded ? Models.Enums.LoadingBarStepType.Done : Models.Enums.LoadingBarStepType.None,
            finishStage.AssignedBarStepType);
    }

    /// <summary>
    /// When displayedBefore is given, the second before-task shows it before recording, which
    /// simulates a task that redirects to another stage.
    /// </summary>
    private sealed class TestStage(List<string> run, BaseViewModel? displayedBefore = null)
        : BaseViewModel, IStageWithTasksBeforeDisplaying, IStageWithTasksAfterDisplaying
    {
        public IEnumerable<Func<Task>> BeforeDisplayingTasksAsync
        {
            get
            {
                // The iterator yields functions, so nothing is recorded until the caller invokes
                // each one.
                yield return () => Record("before 1");
                yield return async () =>
                {
                    if (displayedBefore is not null)
                    {
                        await MainWindowViewModel.Instance.DisplayStageAsync(displayedBefore);
                    }

                    await Record("before 2");
                };
            }
        }

        public IEnumerable<Func<Task>> AfterDisplayingTasksAsync
        {
            get
            {
                yield return () => Record("after");
            }
        }

        private Task Record(string entry)
        {
            // Visibility is read at call time by reference comparison with the current stage, so
            // the entry shows whether the task ran before or after display.
            run.Add($"{entry}: {(MainWindowViewModel.Instance.CurrentStage == this ? "shown" : "hidden")}");
            return Task.CompletedTask;
        }
    }
}
