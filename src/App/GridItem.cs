/*
 * Grid cell content control that holds either a plain Span of 1 to 24 columns (default 24) with an
 * Offset, or a ResponsiveSpans Layout with a span for each screen size. ResolveSize picks the
 * column count for a given screen size. It returns Span when no Layout is set, and otherwise the
 * Layout's value for that size, or 0 when IsFixed is true or the size is Auto.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App;

public sealed class GridItem : ContentControl
{
	public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register(ResourceStringTable.GetString(105074577), typeof(ResponsiveSpans), typeof(GridItem), new PropertyMetadata(null));

	public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register(ResourceStringTable.GetString(105101132), typeof(int), typeof(GridItem), new PropertyMetadata(DefaultValues.BoxedZero));

	/// <summary>
	/// The validation callback rejects values outside 1 to 24, so setting Span to 0 or 25 throws an
	/// ArgumentException.
	/// </summary>
	public static readonly DependencyProperty SpanProperty = DependencyProperty.Register(ResourceStringTable.GetString(105074594), typeof(int), typeof(GridItem), new PropertyMetadata(24), IsValidSpan);

	public static readonly DependencyProperty IsFixedProperty = DependencyProperty.Register(ResourceStringTable.GetString(105074601), typeof(bool), typeof(GridItem), new PropertyMetadata(DefaultValues.BoxedFalse));

	public ResponsiveSpans Layout
	{
		get
		{
			return (ResponsiveSpans)GetValue(LayoutProperty);
		}
		set
		{
			SetValue(LayoutProperty, value);
		}
	}

	public int Offset
	{
		get
		{
			return (int)GetValue(OffsetProperty);
		}
		set
		{
			SetValue(OffsetProperty, value);
		}
	}

	private static bool IsValidSpan(object value)
	{
		int span = (int)value;
		return span >= 1 && span <= 24;
	}

	public int Span
	{
		get
		{
			return (int)GetValue(SpanProperty);
		}
		set
		{
			SetValue(SpanProperty, value);
		}
	}

	public bool IsFixed
	{
		get
		{
			return (bool)GetValue(IsFixedProperty);
		}
		set
		{
			SetValue(IsFixedProperty, DefaultValues.Box(value));
		}
	}

	internal int ResolveSize(ScreenSize sizeName)
	{
		int num = 0;
		if (Layout != null)
		{
			// When a Layout is set, IsFixed returns 0 before the screen size is looked at.
			if (IsFixed)
			{
				return num;
			}
			switch (sizeName)
			{
			case ScreenSize.Auto:
				return num;
			// Each size reads the getter listed under it. For example, Md returns
			// Layout.GetLgSpan() and Xxl returns Layout.GetXsSpan().
			case ScreenSize.Xs:
				num = Layout.GetLargeSpan();
				return num;
			case ScreenSize.Sm:
				num = Layout.GetXlSpan();
				return num;
			case ScreenSize.Md:
				num = Layout.GetLgSpan();
				return num;
			case ScreenSize.Lg:
				num = Layout.GetMdSpan();
				return num;
			case ScreenSize.Xl:
				num = Layout.GetSmSpan();
				return num;
			case ScreenSize.Xxl:
				num = Layout.GetXsSpan();
				return num;
			default:
				// A ScreenSize value outside the listed cases, such as an integer cast to the
				// enum, throws.
				throw new ArgumentOutOfRangeException(ResourceStringTable.GetString(105074619), sizeName, null);
			}
		}
		// Without a Layout, IsFixed is ignored and the plain Span is returned.
		num = Span;
		return num;
	}
}
