/*
 * Wraps an action and an optional predicate as a WPF command with a typed parameter; the untyped
 * ICommand members cast the argument to T and call the typed delegates, and CanExecuteChanged
 * subscribers are handed on to CommandManager.RequerySuggested.
 */
using System.Windows.Input;

namespace Installer.MVVM.Common;

/// <summary>
/// Provides <see cref="ICommand"/> implementation with a parameter.
/// </summary>
public class RelayCommand<T> : IRelayCommand<T>
{
    private readonly Action<T> _execute;
    private readonly Func<T, bool>? _canExecute;

    /// <summary>
    /// Initializes a new <see cref="RelayCommand{T}"/> class.
    /// </summary>
    public RelayCommand(Action<T> execute, Func<T, bool>? canExecute = null)
    {
        _execute = execute ?? throw new ArgumentException(nameof(execute));
        _canExecute = canExecute;
    }

    /// <inheritdoc />
    public event EventHandler? CanExecuteChanged
    {
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    /// <inheritdoc />
    public bool CanExecute(T parameter) => _canExecute is null || _canExecute.Invoke(parameter);

    /// <inheritdoc />
    public void Execute(T parameter) => _execute(parameter);

    /// <summary>
    /// A parameter that is not a T, or a null one when T is a value type, makes the cast throw.
    /// </summary>
    bool ICommand.CanExecute(object? parameter) => CanExecute((T)parameter!);

    void ICommand.Execute(object? parameter) => _execute((T)parameter!);
}
