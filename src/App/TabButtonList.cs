/*
 * An items control that shows each item as a TabButton and removes an item when that button's
 * close button raises CloseButtonClickedEvent. When ItemsSource is set, removal works on the bound
 * list, otherwise on the Items collection directly.
 */
using System.Windows.Controls;
using System.Windows;

namespace App;

[TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
public sealed class TabButtonList : ItemsControl
{
    public TabButtonList()
    {
        // The handler is on the list, so it catches the close event as it bubbles up from any of
        // its TabButton containers.
        AddHandler(TabButton.CloseButtonClickedEvent, new RoutedEventHandler(OnCloseButtonClick));
    }

    /// <summary>
    /// タグボタンに表示する閉じるボタンを表示するかどうか
    /// </summary>
    public static readonly DependencyProperty ShowCloseButtonProperty = DependencyProperty.RegisterAttached(
        "ShowCloseButton", typeof(bool), typeof(TabButtonList), new FrameworkPropertyMetadata(DefaultValues.True, FrameworkPropertyMetadataOptions.Inherits));

    /// <summary>
    /// タグボタンに表示する閉じるボタンを表示するかどうか
    /// </summary>
    public static void SetShowCloseButton(DependencyObject element, bool value)
    {
        element.SetValue(ShowCloseButtonProperty, DefaultValues.Box(value));
    }

    /// <summary>
    /// タグボタンに表示する閉じるボタンを表示するかどうか
    /// </summary>
    public static bool GetShowCloseButton(DependencyObject element)
    {
        return (bool)element.GetValue(ShowCloseButtonProperty);
    }

    private void OnCloseButtonClick(object sender, RoutedEventArgs routedEventArgs)
    {
        // Only clicks whose original source is a TabButton are handled. The button is collapsed
        // through VisualHelper before it is removed.
        if (routedEventArgs.OriginalSource is not TabButton tabButtonElement) 
            return;
        
        VisualHelper.SetVisible(tabButtonElement, false);

        if (ItemsSource != null)
        {
            // Maps the container back to its data item. If ItemsSource is not an IList,
            // GetEditableItems returns null and nothing is removed, though the view is still
            // refreshed.
            var item    = ItemContainerGenerator.ItemFromContainer(tabButtonElement);
            var sources = GetEditableItems();
            sources?.Remove(item);
            Items.Refresh();
        }
        else
        {
            // Without ItemsSource, the item behind the clicked button is removed from Items.
            Items.Remove(ItemContainerGenerator.ItemFromContainer(tabButtonElement));
        }
    }

    /// <summary>
    /// アイテムソースを返します
    /// </summary>
    internal System.Collections.IList? GetEditableItems()
    {
        System.Collections.IList? itemsSource;
        if (ItemsSource != null)
        {
            // A bound source that is not an IList cannot be edited, so null is returned.
            if (ItemsSource is not System.Collections.IList list)
                return null;

            itemsSource = list;
        }
        else
        {
            itemsSource = Items;
        }

        return itemsSource;
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
        return new TabButton();
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
        // Items that are already TabButton instances serve as their own containers; any other item
        // gets a new TabButton from GetContainerForItemOverride.
        return item is TabButton;
    }
}
