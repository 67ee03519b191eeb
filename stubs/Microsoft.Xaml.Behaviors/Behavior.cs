// Stand-in for the Microsoft.Xaml.Behaviors.Wpf package, which the registry does not serve.
// Written from this program's behaviours: a behaviour is attached to one element and told when it
// is attached and detached.
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

/// <summary>
/// A behaviour attached to one <see cref="DependencyObject"/>.
/// </summary>
public abstract class Behavior
{
    /// <summary>
    /// The element the behaviour is attached to, or null while it is detached.
    /// </summary>
    protected DependencyObject? AttachedObject { get; private set; }

    /// <summary>
    /// Attaches the behaviour to <paramref name="dependencyObject"/>.
    /// </summary>
    public void Attach(DependencyObject dependencyObject)
    {
        AttachedObject = dependencyObject;
        OnAttached();
    }

    /// <summary>
    /// Detaches the behaviour from its element.
    /// </summary>
    public void Detach()
    {
        OnDetaching();
        AttachedObject = null;
    }

    /// <summary>
    /// Called after the behaviour is attached.
    /// </summary>
    protected virtual void OnAttached()
    {
    }

    /// <summary>
    /// Called before the behaviour is detached.
    /// </summary>
    protected virtual void OnDetaching()
    {
    }
}

/// <summary>
/// A behaviour attached to an element of type <typeparamref name="T"/>.
/// </summary>
public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    /// <summary>
    /// The element the behaviour is attached to.
    /// </summary>
    protected T AssociatedObject => (T)AttachedObject!;
}
