/*
 * Picks a brush for an ItemKind binding: the shared orange brush when the bound value equals the
 * converter parameter, the silver brush otherwise, and null when nothing is bound.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace App
{
	internal sealed class HighlightBrushConverter : IValueConverter
	{
		private static readonly SolidColorBrush ActiveBrush = new SolidColorBrush(Color.FromArgb(255, 216, 146, 46));

		private static readonly SolidColorBrush InactiveBrush = new SolidColorBrush(Colors.Silver);

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return null;
			}
			// Both sides are unboxed as ItemKind, so the parameter must be an ItemKind value, not
			// its name as text.
			if ((ItemKind)value == (ItemKind)parameter)
			{
				return ActiveBrush;
			}
			return InactiveBrush;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
