/*
 * Change-tracking edits of WPF objects for the geometry helpers: each writes only when the value
 * differs and reports whether it wrote, so a rebuild that changes nothing leaves the geometry and
 * its change notifications alone.
 */
using System;
using System.Collections.Generic;
using System.Windows;

internal static partial class CollectionExtensions
{
	public static bool SetIfChanged(DependencyObject target, DependencyProperty property, object value)
	{
		if (Equals(target.GetValue(property), value))
		{
			return false;
		}
		target.SetValue(property, value);
		return true;
	}

	/// <summary>
	/// Clears a locally set value; a property without one is left as it is and gives false.
	/// </summary>
	public static bool ClearLocalValue(DependencyObject target, DependencyProperty property)
	{
		if (target.ReadLocalValue(property) == DependencyProperty.UnsetValue)
		{
			return false;
		}
		target.ClearValue(property);
		return true;
	}

	/// <summary>
	/// Brings the list to exactly count items: extra items are removed from the end, missing ones
	/// are made by factory and appended (factory may be null when the list only shrinks).
	/// </summary>
	public static bool TruncateTo<T>(IList<T> list, int count, Func<T> factory)
	{
		bool changed = false;
		while (list.Count > count)
		{
			list.RemoveAt(list.Count - 1);
			changed = true;
		}
		while (list.Count < count)
		{
			list.Add(factory());
			changed = true;
		}
		return changed;
	}
}
