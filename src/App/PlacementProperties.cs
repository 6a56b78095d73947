/*
 * Registers three attached properties that any element can carry: a visibility, a placement and a
 * format string. Each has a static Set/Get pair that reads and writes the value through the
 * element's own dependency property store. Elements that never set a value read the registered
 * defaults instead.
 */
using System.Windows;

namespace App;

public sealed class PlacementProperties
{
    /// <summary>
    /// The default is Collapsed, so an element stays hidden unless it sets this property.
    /// </summary>
    public static readonly DependencyProperty VisibilityProperty = DependencyProperty.RegisterAttached(
        ResourceStringTable.GetString(105082622),
        typeof(Visibility),
        typeof(PlacementProperties),
        new PropertyMetadata(Visibility.Collapsed));
    
    /// <summary>
    /// Elements that don't set a placement report LeftTop.
    /// </summary>
    public static readonly DependencyProperty PlacementProperty = DependencyProperty.RegisterAttached(
        ResourceStringTable.GetString(105082383),
        typeof(Placement),
        typeof(PlacementProperties),
        new PropertyMetadata(Placement.LeftTop));
    
    /// <summary>
    /// The default format string comes from the resource table rather than being empty.
    /// </summary>
    public static readonly DependencyProperty StringFormatProperty = DependencyProperty.RegisterAttached(
        ResourceStringTable.GetString(105082399),
        typeof(string),
        typeof(PlacementProperties),
        new PropertyMetadata(ResourceStringTable.GetString(105082418)));

    /// <summary>
    /// The casts in these getters rely on each registration's declared type, which WPF enforces
    /// when a value is set.
    /// </summary>
    public static void SetVisibility(DependencyObject element, Visibility value) => element.SetValue(VisibilityProperty, value);
    public static Visibility GetVisibility(DependencyObject element) => (Visibility)element.GetValue(VisibilityProperty);
    
    public static void SetPlacement(DependencyObject element, Placement value) => element.SetValue(PlacementProperty, value);
    public static Placement GetPlacement(DependencyObject element) => (Placement)element.GetValue(PlacementProperty);
    
    public static void SetStringFormat(DependencyObject element, string value) => element.SetValue(StringFormatProperty, value);
    public static string GetStringFormat(DependencyObject element) => (string)element.GetValue(StringFormatProperty);
}
