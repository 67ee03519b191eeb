// Stand-in for the Microsoft.Xaml.Behaviors.Wpf package, which the registry does not serve.
// Views attach behaviours through the Interaction.Behaviors attached collection.
using System.Collections.ObjectModel;
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

/// <summary>
/// Holds the attached <see cref="Interaction.GetBehaviors"/> collection.
/// </summary>
public static class Interaction
{
    private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
        "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

    /// <summary>
    /// Returns the behaviours of <paramref name="dependencyObject"/>, creating the collection on
    /// first use.
    /// </summary>
    public static BehaviorCollection GetBehaviors(DependencyObject dependencyObject)
    {
        if (dependencyObject.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
        {
            behaviors = new BehaviorCollection(dependencyObject);
            dependencyObject.SetValue(BehaviorsProperty, behaviors);
        }

        return behaviors;
    }
}

/// <summary>
/// Behaviours of one element: each is attached when added and detached when removed.
/// </summary>
public sealed class BehaviorCollection : Collection<Behavior>
{
    private readonly DependencyObject _owner;

    internal BehaviorCollection(DependencyObject owner) => _owner = owner;

    protected override void InsertItem(int index, Behavior item)
    {
        base.InsertItem(index, item);
        item.Attach(_owner);
    }

    protected override void RemoveItem(int index)
    {
        this[index].Detach();
        base.RemoveItem(index);
    }
}
