using System.Diagnostics;
using System.Windows.Input;

namespace Installer.MVVM.Common;

/// <summary>
/// Provides <see cref="ICommand"/> interface implementation.
/// </summary>
public class RelayCommand : IRelayCommand
{
    private readonly Action _execute;
    private readonly Func<bool>? _canExecute;
        
    /// <summary>
    /// Initializes a new <see cref="RelayCommand"/> class.
    /// </summary>
    public RelayCommand(Action execute, Func<bool>? canExecute = null)
    {
        // A null delegate throws ArgumentException, not ArgumentNullException, with the parameter
        // name as its message.
        _execute = execute ?? throw new ArgumentException(nameof(execute));
        _canExecute = canExecute;
    }
    
    /// <inheritdoc cref="IRelayCommand.CanExecuteChanged"/>
    public event EventHandler? CanExecuteChanged
    {
        // Subscribers are attached to CommandManager.RequerySuggested, so WPF decides when to
        // re-query. The handler is held by that manager, not by this command.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    /// <inheritdoc />
    [DebuggerStepThrough]
    public bool CanExecute() => _canExecute is null || _canExecute.Invoke();

    /// <inheritdoc />
    public void Execute() => _execute();

    /// <summary>
    /// <inheritdoc cref="ICommand.CanExecute"/>
    /// </summary>
    bool ICommand.CanExecute(object? parameter)
    {
        return CanExecute();
    }

    /// <summary>
    /// <inheritdoc cref="ICommand.Execute"/>
    /// </summary>
    void ICommand.Execute(object? parameter)
    {
        // The ICommand path runs the action without checking CanExecute first.
        _execute();
    }
}
