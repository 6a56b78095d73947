/*
 * An observable list that takes many items in one change: AddRange and the bulk replace each raise
 * a single Reset, so bound views rebuild once instead of once per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

public class ItemCollection4<T> : ObservableCollection<T>
{
    public void AddRange(IEnumerable<T> items)
    {
        foreach (T item in items)
            Items.Add(item);
        RaiseReset();
    }

    /// <summary>Replaces every item with the given ones in one change.</summary>
    public void __na5df200a800cdd1d0008a925(List<T> items)
    {
        Items.Clear();
        foreach (T item in items)
            Items.Add(item);
        RaiseReset();
    }

    private void RaiseReset()
    {
        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
