/*
 * Extends ObservableCollection so that a PropertyChanged from any item is raised again as a
 * Replace collection change for that item at its current index. Items passed to the constructor
 * and items inserted later get the handler. The handler is removed before an item leaves through
 * RemoveItem, so that item no longer signals the collection.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Installer.Models.StageHelpers;

/// <summary>
/// An observable collection that also raises a collection change when a property of one of its
/// items changes.
/// </summary>
public class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
{
    public TrulyObservableCollection(IEnumerable<T> items) : base(items)
    {
        foreach (var item in this)
        {
            item.PropertyChanged += OnItemPropertyChanged;
        }
    }

    protected override void InsertItem(int index, T item)
    {
        base.InsertItem(index, item);
        item.PropertyChanged += OnItemPropertyChanged;
    }

    protected override void RemoveItem(int index)
    {
        // Unsubscribes before the base removal, while this[index] still refers to the item being
        // removed.
        this[index].PropertyChanged -= OnItemPropertyChanged;
        base.RemoveItem(index);
    }

    /// <summary>
    /// The changed item is passed as both the new and the old item, and its index comes from
    /// IndexOf, a linear search. For example, a change on the third item reports Replace at index
    /// 2.
    /// </summary>
    private void OnItemPropertyChanged(object? sender, PropertyChangedEventArgs e) =>
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sender, sender,
            IndexOf((T)sender!)));
}
