/*
 * Wraps asynchronous delegates as WPF commands, with and without a typed parameter. A busy flag
 * makes CanExecute false while a run is in progress, so a second ExecuteAsync during that time
 * does nothing. The ICommand.Execute entry starts ExecuteAsync without awaiting it and passes the
 * optional exception handler to FireAndForgetSafeAsync.
 */
using System.Diagnostics;
using System.Windows.Input;
using Installer.Models.Extensions;

namespace Installer.MVVM.Common;

/// <summary>
/// Provides the ability of performing asynchronous methods.
/// </summary>
public sealed class AsyncCommand : IAsyncCommand
{
    private readonly Func<Task> _execute;
    /// <summary>
    /// When null, only the busy flag decides CanExecute.
    /// </summary>
    private readonly Func<bool>? _canExecute;
    private readonly IExceptionHandler? _exceptionHandler;
    /// <summary>
    /// True only while the awaited delegate runs; it is reset in finally even when the delegate
    /// throws.
    /// </summary>
    private bool _isTaskWorking;
        
    /// <inheritdoc />
    public event EventHandler? CanExecuteChanged;
        
    /// <summary>
    /// Initializes a new <see cref="AsyncCommand"/> class.
    /// </summary>
    public AsyncCommand(Func<Task> execute, Func<bool>? canExecute = null, 
        IExceptionHandler? exceptionHandler = null)
    {
        _execute = execute;
        _canExecute = canExecute;
        _exceptionHandler = exceptionHandler;
    }

    /// <inheritdoc />
    [DebuggerStepThrough]
    public bool CanExecute() => !_isTaskWorking && (_canExecute?.Invoke() ?? true);

    /// <inheritdoc />
    public async Task ExecuteAsync()
    {
        if (CanExecute())
        {
            try
            {
                _isTaskWorking = true;
                await _execute();
            }
            finally
            {
                _isTaskWorking = false;
            }
        }

        // Raised after each call, including a skipped one, so bound controls re-query CanExecute.
        // If the delegate throws, the exception leaves before this line and the event is not
        // raised.
        OnCanExecuteChanged();
    }

    /// <inheritdoc />
    public void OnCanExecuteChanged() =>
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// <inheritdoc cref="ICommand.CanExecute"/>
    /// </summary>
    bool ICommand.CanExecute(object? parameter) => CanExecute();

    /// <summary>
    /// <inheritdoc cref="ICommand.Execute"/>
    /// </summary>
    /// <param name="parameter">The <see cref="object"/>.</param>
    void ICommand.Execute(object? parameter) =>
        ExecuteAsync().FireAndForgetSafeAsync(_exceptionHandler);
}

/// <summary>
/// Provides the ability of performing asynchronous methods with parameter.
/// </summary>
public sealed class AsyncCommand<T> : IAsyncCommand<T>
{
    /// <summary>
    /// Calls made through ICommand cast the object parameter to T, so a null parameter for a
    /// value-type T throws on the cast.
    /// </summary>
    private readonly Func<T, Task> _execute;
    private readonly Func<T, bool>? _canExecute;
    private readonly IExceptionHandler? _exceptionHandler;
    private bool _isTaskWorking;
        
    /// <inheritdoc />
    public event EventHandler? CanExecuteChanged;

    /// <summary>
    /// Initializes a new <see cref="AsyncCommand{T}"/> class.
    /// </summary>
    public AsyncCommand(Func<T, Task> execute, Func<T, bool>? canExecute = null, 
        IExceptionHandler? exceptionHandler = null)
    {
        _execute = execute;
        _canExecute = canExecute;
        _exceptionHandler = exceptionHandler;
    }

    /// <inheritdoc />
    public void OnCanExecuteChanged() => 
        CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    /// <inheritdoc />
    public async Task ExecuteAsync(T param)
    {
        // Same flow as the parameterless command; the parameter goes to both the predicate and the
        // delegate.
        if (CanExecute(param))
        {
            try
            {
                _isTaskWorking = true;
                await _execute(param);
            }
            finally
            {
                _isTaskWorking = false;
            }
        }
        OnCanExecuteChanged();
    }

    /// <inheritdoc />
    public bool CanExecute(T param) => !_isTaskWorking && (_canExecute?.Invoke(param) ?? true);

    /// <summary>
    /// <inheritdoc cref="ICommand.Execute"/>
    /// </summary>
    void ICommand.Execute(object? parameter) => 
        ExecuteAsync((T)parameter!).FireAndForgetSafeAsync(_exceptionHandler);

    /// <summary>
    /// <inheritdoc cref="ICommand.CanExecute"/>
    /// </summary>
    bool ICommand.CanExecute(object? parameter) => CanExecute((T)parameter!);
}
