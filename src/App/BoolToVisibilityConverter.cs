/*
 * One-way converter from bool to Visibility for bindings.
 */
namespace App {
    public sealed class BoolToVisibilityConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if ((bool)value) {
                return System.Windows.Visibility.Visible;
            }
            // False maps to Hidden, which keeps the element's layout space, and a null or non-bool
            // value throws on the unboxing cast.
            return System.Windows.Visibility.Hidden;
        }
        
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new System.NotSupportedException();
        }
    }
}
