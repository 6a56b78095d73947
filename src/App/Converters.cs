/*
 * Shows an element only when the bound value's text matches the converter parameter, and places
 * GridItem children across 24 equal column units. The panel first measures fixed and zero-span
 * items at their natural size, then splits the width they leave into 24 units and sizes the other
 * items by their span for the current screen class. Arrange reuses the tallest height and fixed
 * width recorded during measure, and it caches the screen class that the next measure reads.
 */
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using System;
using System.Globalization;
using System.Linq;

namespace App
{
    [ValueConversion(typeof(Enum), typeof(Visibility))]
    sealed partial class EnumToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both sides are compared as text, so an enum member named Edit matches the parameter
            // string "Edit".
            return value.ToString() == parameter.ToString() ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class GridPanel : Panel
	{
		private const int COUNT = 24;
		/// <summary>
		/// Set only in ArrangeOverride, so each measure uses the class found by the previous
		/// arrange.
		/// </summary>
		private ScreenSize screenSize;
		private double maxItemHeight = 0;			// contains the height of the tallest child
		private double usedWidth = 0;				// contains the width used by fixed children

		public static readonly DependencyProperty GutterProperty = DependencyProperty.Register(
			"Gutter",
			typeof( double ),
			typeof( GridPanel ),
			new FrameworkPropertyMetadata( DefaultValues.DoubleValue,
				FrameworkPropertyMetadataOptions.AffectsMeasure,
				null,
				new CoerceValueCallback( CoerceGutterValue ) ),
			new ValidateValueCallback( ValueValidators.IsValidDouble ) );

		private static object CoerceGutterValue( DependencyObject depObj, object value )
		{
			// Any value that fails validation here becomes a zero gutter.
			return ValueValidators.IsValidDouble( value ) ? value : 0.0;
		}

		public double Gutter
		{
			get => (double)GetValue( GutterProperty );
			set => SetValue( GutterProperty, value );
		}

		protected override Size MeasureOverride( Size availableSize )
		{
			double gutter = Gutter;
			int count = 0;
			int actualColumns = 1;
			maxItemHeight = 0;
			usedWidth = 0;

			// iterate over all fixed GridItems and give them the availableSize
			var children = InternalChildren.OfType<GridItem>().ToList();
			foreach( GridItem item in children )
			{
				if( item.ResolveSize( screenSize ) == 0 || item.IsFixed )
				{
					item.Measure( availableSize );
					maxItemHeight = Math.Max( maxItemHeight, item.DesiredSize.Height );
					usedWidth += item.DesiredSize.Width + gutter;
				}
			};

			// process them one more time
			double freeWidth = ( availableSize.Width - usedWidth + gutter ) / COUNT;
			freeWidth = Math.Max( 0, freeWidth );
			foreach( GridItem item in children )
			{
				int columnSpan = item.ResolveSize( screenSize );
				if( columnSpan > 0 && false == item.IsFixed )
				{
					count += columnSpan + item.Offset;
					item.Measure( new Size( Math.Max( 0, columnSpan * freeWidth - gutter ), availableSize.Height ) );
					maxItemHeight = Math.Max( maxItemHeight, item.DesiredSize.Height );
					// Once the running span and offset pass 24, this item opens a new row and the count
					// restarts at its span and offset; every row counts as tall as the tallest item.
					if( count > COUNT )
					{
						count = columnSpan + item.Offset;
						actualColumns++;
					}
				}
			}

			return new Size( 0, maxItemHeight * actualColumns );
		}

		protected override Size ArrangeOverride( Size arrangeSize )
		{
			double freeWidth;
			int count = 0;
			double gutter = Gutter;

			var children = InternalChildren.OfType<GridItem>().ToList();
			freeWidth = ( arrangeSize.Width - usedWidth + gutter ) / COUNT;
			freeWidth = Math.Max( 0, freeWidth );

			Rect rect = new Rect( 0, 0, 0, maxItemHeight );
			var arrangedScreenSize = ResponsiveSpans.ClassifyScreenSize( arrangeSize.Width );
			if( false == Equals( screenSize, arrangedScreenSize ) )
			{
				screenSize = arrangedScreenSize;		// cache it, so it is accessible from MeasureOverride
				InvalidateMeasure();
			}

			foreach( GridItem item in children )
			{
				if( item.IsVisible )
				{
					int columnSpan = item.ResolveSize( screenSize );
					count += columnSpan + item.Offset;
					double w = Math.Max( 0, columnSpan > 0 && false == item.IsFixed ? columnSpan * freeWidth - gutter : item.DesiredSize.Width );
					rect.Width = w;
					// Offset shifts the item right by whole column units.
					rect.X += item.Offset * freeWidth;
					if( count > COUNT )
					{
						rect.X = item.Offset * freeWidth;
						rect.Y += maxItemHeight;
						count = columnSpan + item.Offset;
					}
					item.Arrange( rect );
					rect.X += w + gutter;
				}
			};

			return arrangeSize;
		}
	}
}
