namespace Installer.ViewModels.InstallerStages.Interfaces;

/// <summary>
/// A stage that does its work, in order, while it is displayed.
/// </summary>
public interface IStageWithTasksAfterDisplaying
{
    IEnumerable<Func<Task>> AfterDisplayingTasksAsync { get; }
}
