using System;

/// <summary>
/// A fixed-length list whose items are made by the factory on first access to each position and
/// then kept.
/// </summary>
public sealed class ItemList<T>
{
    private readonly T[] items;
    private readonly bool[] made;
    private readonly Func<int, T> factory;

    public ItemList(int count, Func<int, T> factory)
    {
        items = new T[count];
        made = new bool[count];
        this.factory = factory;
    }

    public int Count => items.Length;

    public T this[int index]
    {
        get
        {
            if (!made[index])
            {
                items[index] = factory(index);
                made[index] = true;
            }
            return items[index];
        }
    }
}
