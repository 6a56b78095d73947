/*
 * Text box with a Watermark property that selects all of its text when it gains focus while
 * enabled.
 */
using System.Windows;

namespace App.Controls;

public sealed class TextBox : System.Windows.Controls.TextBox
{
    public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
        nameof(Watermark), typeof(object), typeof(TextBox), new PropertyMetadata(null));

    public object Watermark
    {
        get => GetValue(WatermarkProperty);
        set => SetValue(WatermarkProperty, value);
    }

    protected override void OnGotFocus(RoutedEventArgs e)
    {
        base.OnGotFocus(e);
        if (!IsEnabled) return;
        // Empty text is skipped, so focusing an empty box selects nothing.
        if (!string.IsNullOrEmpty(Text)) Select(0, Text.Length);
    }
}
