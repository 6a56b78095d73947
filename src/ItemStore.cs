/*
 * A store of up to a fixed number of items for reuse: Take hands out the newest stored item (the
 * default when the store is empty), Offer keeps an item while there is room and says whether it did.
 */
using System.Collections.Generic;

public class ItemStore<T>
{
    private readonly Stack<T> items;
    private readonly int capacity;

    public ItemStore(int capacity)
    {
        this.capacity = capacity;
        this.items = new Stack<T>(capacity);
    }

    public virtual T Take()
    {
        return items.Count > 0 ? items.Pop() : default(T);
    }

    public virtual bool Offer(T item)
    {
        if (items.Count >= capacity)
        {
            return false;
        }
        items.Push(item);
        return true;
    }
}
