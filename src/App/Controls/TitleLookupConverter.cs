/*
 * Maps a bound integer ID to the matching LookupItem's Title for one-way bindings.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace App.Controls
{
    public sealed class TitleLookupConverter : IValueConverter
    {
        [ByteFlag(1)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int, and SingleOrDefault throws when two items share the
            // ID.
            object title = Enumerable.SingleOrDefault<LookupItem>(ProgressTracker.GetEntries(), (LookupItem item) => item.ID == (int)value)?.Title;
            // A null Title counts as no match.
            return title ?? Binding.DoNothing;
        }

        [ByteFlag(1)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
