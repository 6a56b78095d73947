/*
 * Turns a bound value into Visibility for one-way bindings, hiding elements whose value is null.
 */
namespace App;

public sealed class NullToVisibilityConverter : System.Windows.Data.IValueConverter
{
	public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		return (value == null) ? ((object)System.Windows.Visibility.Collapsed) : ((object)System.Windows.Visibility.Visible);
	}

	public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
	{
		// Converting back is unsupported, so only one-way bindings work.
		throw new System.NotSupportedException();
	}
}
