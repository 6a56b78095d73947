/*
 * Declares two inheritable bool attached properties, so setting ConsistentWidth or AutoWidth on a
 * container reaches every descendant that has no local value of its own; the static Get and Set
 * pairs are the accessors XAML uses for them.
 */
using System.Windows;

namespace App
{
	public sealed class WidthBehavior
	{
		/// <summary>
		/// The Inherits option is what carries a value set on an ancestor down to its descendants.
		/// </summary>
		public static readonly DependencyProperty ConsistentWidthProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105072613), typeof(bool), typeof(WidthBehavior), new FrameworkPropertyMetadata(DefaultValues.ConsistentWidthDefault, FrameworkPropertyMetadataOptions.Inherits));

		public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105072639), typeof(bool), typeof(WidthBehavior), new FrameworkPropertyMetadata(DefaultValues.AutoWidthDefault, FrameworkPropertyMetadataOptions.Inherits));

		public static void SetConsistentWidth(DependencyObject element, bool value)
		{
			element.SetValue(ConsistentWidthProperty, DefaultValues.Box(value));
		}

		public static bool GetConsistentWidth(DependencyObject element)
		{
			return (bool)element.GetValue(ConsistentWidthProperty);
		}

		public static void SetAutoWidth(DependencyObject element, bool value)
		{
			element.SetValue(AutoWidthProperty, DefaultValues.Box(value));
		}

		public static bool GetAutoWidth(DependencyObject element)
		{
			return (bool)element.GetValue(AutoWidthProperty);
		}
	}
}
