using System.Windows.Input;

namespace Installer.MVVM.Common;

/// <summary>
/// A command that runs an asynchronous method.
/// </summary>
public interface IAsyncCommand : ICommand
{
    Task ExecuteAsync();

    bool CanExecute();

    void OnCanExecuteChanged();
}

/// <summary>
/// A command that runs an asynchronous method with a parameter.
/// </summary>
public interface IAsyncCommand<in T> : ICommand
{
    Task ExecuteAsync(T param);

    bool CanExecute(T param);

    void OnCanExecuteChanged();
}
