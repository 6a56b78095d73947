/*
 * Gets the text that a WPF binding path yields on an object by evaluating a temporary one-time
 * binding.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

public sealed class TextSearchHelper {
    public static string GetBindingText(object source, string path) {
        // Without a path the text is the object's own ToString(), and a null object gives an empty
        // string.
        if (string.IsNullOrEmpty(path)) {
            if (source == null) {
                return string.Empty;
            } else {
                return source.ToString();
            }
        }
        DependencyObject dependencyObject = new DependencyObject();
        Binding readActionBinding = new Binding(path) {
            Mode = BindingMode.OneTime,
            Source = source,
        };
        // Setting the binding evaluates it once into the string-typed TextSearch.TextProperty, the
        // next line reads the result, and clearing the binding detaches the source.
        BindingOperations.SetBinding(dependencyObject, TextSearch.TextProperty, readActionBinding);
        string result = (string)dependencyObject.GetValue(TextSearch.TextProperty);
        BindingOperations.ClearBinding(dependencyObject, TextSearch.TextProperty);
        return result;
    }
}
