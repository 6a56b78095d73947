/*
 * Turns a SolidColorBrush into a string of its channel values and parses colour text back into a
 * new brush.
 */
namespace App {
    public sealed class ColorToStringConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            System.Windows.Media.SolidColorBrush brush = value as System.Windows.Media.SolidColorBrush;
            // A null value or any other brush type yields an empty string, not an exception.
            if (brush == null) {
                return string.Empty;
            }
            System.Windows.Media.Color color = brush.Color;
            string prefix = ResourceStringTable.GetString(105011165);
            string format = ResourceStringTable.GetString(105011173);
            // Alpha is written only when the colour is not fully opaque. For example, A=128 gives
            // the prefix and four formatted channels, while A=255 gives the prefix and only R, G
            // and B.
            if (color.A < 255) {
                return prefix + color.A.ToString(format) + color.R.ToString(format) + color.G.ToString(format) + color.B.ToString(format);
            }
            return prefix + color.R.ToString(format) + color.G.ToString(format) + color.B.ToString(format);
        }
        
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            string text = value as string;
            if (text != null) {
                try {
                    object converted = System.Windows.Media.ColorConverter.ConvertFromString(text);
                    if (converted is System.Windows.Media.Color) {
                        return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)converted);
                    }
                }
                catch {
                    // A parse failure, a non-string value or a non-Color result all give UnsetValue,
                    // which the binding reports as a conversion error and does not write back.
                    return System.Windows.DependencyProperty.UnsetValue;
                }
            }
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
