/*
 * Maps a bound integer ID to the matching AchievementProgress's Title for one-way bindings.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace App.Controls
{
    public sealed class TitleLookupConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int, and SingleOrDefault throws when two items share the
            // ID.
            object title = Enumerable.SingleOrDefault<AchievementProgress>(ProgressTracker.GetEntries(), (AchievementProgress item) => item.ID == (int)value)?.Title;
            // A null Title counts as no match.
            return title ?? Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
