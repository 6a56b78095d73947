/*
 * One button of a TabButtonList. Its template may hold a PART_CloseButton (shown or hidden through
 * the inherited TabButtonList.ShowCloseButton); clicking it raises CloseButtonClickedEvent, which
 * bubbles up to the list, and the list removes the item.
 */
using System.Windows;
using System.Windows.Controls;

namespace App;

[TemplatePart(Name = CloseButtonPart, Type = typeof(Button))]
public sealed class TabButton : ContentControl
{
    private const string CloseButtonPart = "PART_CloseButton";

    public static readonly RoutedEvent CloseButtonClickedEvent = EventManager.RegisterRoutedEvent(
        "CloseButtonClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TabButton));

    private Button closeButton;

    public override void OnApplyTemplate()
    {
        // A new template brings a new close button, so the old one is let go first.
        if (closeButton != null)
            closeButton.Click -= OnCloseButtonClick;

        base.OnApplyTemplate();

        closeButton = GetTemplateChild(CloseButtonPart) as Button;
        if (closeButton != null)
            closeButton.Click += OnCloseButtonClick;
    }

    private void OnCloseButtonClick(object sender, RoutedEventArgs e)
    {
        // The click ends here; the list hears the close event, raised with this button as source.
        e.Handled = true;
        RaiseEvent(new RoutedEventArgs(CloseButtonClickedEvent, this));
    }
}
