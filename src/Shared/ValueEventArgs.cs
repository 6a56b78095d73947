/*
 * Routed event data that carries one value, such as the colour a picker chose or the text a
 * search box sends (also called ValueArgs in parts of the program).
 */
using System.Windows;

public class ValueEventArgs<T> : RoutedEventArgs
{
    private T value;

    public ValueEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
    {
    }

    public T GetValue() => value;

    public void SetValue(T newValue)
    {
        value = newValue;
    }
}
