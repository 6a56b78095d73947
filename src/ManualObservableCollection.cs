/*
 * An observable collection whose change notifications can be held off (CanNotify = false) while
 * many items are added or removed; setting CanNotify back to true sends one Reset, so bound views
 * re-read the list once.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

public sealed class ManualObservableCollection<T> : ObservableCollection<T>
{
    private bool canNotify = true;

    public bool CanNotify
    {
        get => canNotify;
        set
        {
            canNotify = value;
            if (value)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (canNotify)
            base.OnCollectionChanged(e);
    }

    protected override void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        if (canNotify)
            base.OnPropertyChanged(e);
    }
}
