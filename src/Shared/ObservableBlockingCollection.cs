/*
 * An observable list that may be filled from any thread: it remembers the synchronization context
 * of the thread that made it (the UI thread's, for the log) and changes itself there, so bound
 * views see every change on their own thread. Made where no context is set, it changes in place.
 */
using System.Collections.ObjectModel;
using System.Threading;

namespace App
{
    public class ObservableBlockingCollection<T> : ObservableCollection<T>
    {
        private readonly SynchronizationContext context = SynchronizationContext.Current;

        /// <summary>
        /// Runs a change on the list's own context and waits for it, so the caller sees it done.
        /// </summary>
        internal void Run(SendOrPostCallback change)
        {
            if (context == null || context == SynchronizationContext.Current)
                change(null);
            else
                context.Send(change, null);
        }
    }

    public static class CollectionExtensions2
    {
        public static void AddItem<T>(ObservableBlockingCollection<T> list, T item)
        {
            list.Run(_ => list.Add(item));
        }

        public static void ClearAll<T>(ObservableBlockingCollection<T> list)
        {
            list.Run(_ => list.Clear());
        }
    }
}
