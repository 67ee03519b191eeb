using System.Runtime.CompilerServices;

namespace Installer.Core.Models;

/// <summary>
/// A value made once by an asynchronous factory, on the first await; later awaits get the same
/// task.
/// </summary>
public class AsyncLazy<T> : Lazy<Task<T>>
{
    public AsyncLazy(Func<Task<T>> factory) : base(() => Task.Run(factory))
    {
    }

    public TaskAwaiter<T> GetAwaiter() => Value.GetAwaiter();
}
