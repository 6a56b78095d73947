/*
 * Plain list edits of the geometry helpers.
 */
using System.Collections.Generic;

internal static partial class CollectionExtensions
{
	/// <summary>
	/// Drops the last item; an empty list is left as it is.
	/// </summary>
	public static void RemoveLast<T>(IList<T> list)
	{
		if (list.Count > 0)
		{
			list.RemoveAt(list.Count - 1);
		}
	}
}
