namespace Installer.ViewModels.InstallerStages.Interfaces;

/// <summary>
/// A stage with work to finish, in order, before it is displayed.
/// </summary>
public interface IStageWithTasksBeforeDisplaying
{
    IEnumerable<Func<Task>> BeforeDisplayingTasksAsync { get; }
}
