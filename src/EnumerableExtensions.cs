using System;
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtensions
{
    public static IEnumerable<TSource> ForEachItem<TSource>(this IEnumerable<TSource> source, Action<TSource> action)
    {
        IList<TSource> items = source as IList<TSource> ?? source.ToList();
        foreach (TSource item in items)
        {
            action(item);
        }
        return items;
    }

    public static IEnumerable<TSource> ForEachIndexed<TSource>(this IEnumerable<TSource> source, Action<TSource, int> action)
    {
        IList<TSource> items = source as IList<TSource> ?? source.ToList();
        for (int index = 0; index < items.Count; index++)
        {
            action(items[index], index);
        }
        return items;
    }
}
