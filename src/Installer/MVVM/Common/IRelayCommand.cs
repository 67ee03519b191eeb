using System.Windows.Input;

namespace Installer.MVVM.Common;

/// <summary>
/// A command that runs a method.
/// </summary>
public interface IRelayCommand : ICommand
{
    bool CanExecute();

    void Execute();
}

/// <summary>
/// A command that runs a method with a parameter.
/// </summary>
public interface IRelayCommand<in T> : ICommand
{
    bool CanExecute(T parameter);

    void Execute(T parameter);
}
