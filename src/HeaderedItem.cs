/*
 * WPF control with a Header dependency property of any object type that defaults to null, with a
 * CLR wrapper that reads and writes it through GetValue and SetValue.
 */
using System.Windows;

public class HeaderedItem : System.Windows.Controls.ContentControl
{
    public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(ResourceStringTable.GetString(105009413), typeof(object), typeof(HeaderedItem), new PropertyMetadata(null));

    public object Header
    {
        get
        {
            return GetValue(HeaderProperty);
        }
        set
        {
            SetValue(HeaderProperty, value);
        }
    }
}
