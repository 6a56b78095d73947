/*
 * Panel that keeps the corner radii of its children in step with their position in the row. After
 * every change to the visual children, each child is given the radius for its position (single,
 * first, middle or last) from radiusMap, according to the panel's orientation. Every child after
 * the first gets a margin of -1 on its leading edge, so neighbouring edges overlap. A child moves
 * to the top of the z-order while it has focus.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using App;

public sealed class CornerRadiusPanel : StackPanel
{
    /// <summary>
    /// Keyed by orientation, then by position. All four positions are looked up, so each inner
    /// dictionary must contain all of them, or the indexer throws KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<Orientation, Dictionary<CornerPosition, CornerRadius>> radiusMap = new Dictionary<Orientation, Dictionary<CornerPosition, CornerRadius>>
    {
        [Orientation.Horizontal] = new Dictionary<CornerPosition, CornerRadius> { [CornerPosition.Single] = new CornerRadius(4.0), [CornerPosition.First] = new CornerRadius(4.0, 0.0, 0.0, 4.0), [CornerPosition.Middle] = new CornerRadius(0.0), [CornerPosition.Last] = new CornerRadius(0.0, 4.0, 4.0, 0.0) },
        [Orientation.Vertical] = new Dictionary<CornerPosition, CornerRadius> { [CornerPosition.Single] = new CornerRadius(4.0), [CornerPosition.First] = new CornerRadius(4.0, 4.0, 0.0, 0.0), [CornerPosition.Middle] = new CornerRadius(0.0), [CornerPosition.Last] = new CornerRadius(0.0, 0.0, 4.0, 4.0) }
    };

    /// <summary>
    /// Handlers are attached when a child is added and detached when it is removed, so a removed
    /// child keeps no reference to this panel.
    /// </summary>
    protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
    {
        base.OnVisualChildrenChanged(visualAdded, visualRemoved);
        var uIElement = visualAdded as UIElement;
        if (uIElement != null)
        {
            uIElement.GotFocus += element_GotFocus;
            uIElement.LostFocus += element_LostFocus;
        }
        UIElement uIElement2 = visualRemoved as UIElement;
        if (uIElement2 != null)
        {
            uIElement2.GotFocus -= element_GotFocus;
            uIElement2.LostFocus -= element_LostFocus;
        }
        // Every child is recomputed on each change, because adding or removing one child shifts
        // which child is first or last.
        int count = base.InternalChildren.Count;
        if (count == 0)
        {
            return;
        }
        Orientation orientation = base.Orientation;
        if (count == 1)
        {
            SetCornerRadius(base.InternalChildren[0], radiusMap[orientation][CornerPosition.Single]);
            return;
        }
        // With three horizontal children, child 0 gets First, child 1 gets Middle and margin
        // (-1,0,0,0), and child 2 first gets Middle in the loop and is then overwritten with Last.
        SetCornerRadius(base.InternalChildren[0], radiusMap[orientation][CornerPosition.First]);
        // The margin is -1 on the left for horizontal panels and -1 on the top for vertical ones,
        // so each child overlaps the previous one by one unit.
        Thickness value = (orientation == Orientation.Horizontal) ? new Thickness(-1.0, 0.0, 0.0, 0.0) : new Thickness(0.0, -1.0, 0.0, 0.0);
        for (int i = 1; i < count; i++)
        {
            DependencyObject d = (DependencyObject)base.InternalChildren[i];
            d.SetCurrentValue(FrameworkElement.MarginProperty, value);
            SetCornerRadius(d, radiusMap[orientation][CornerPosition.Middle]);
        }
        DependencyObject d2 = (DependencyObject)base.InternalChildren[count - 1];
        d2.SetCurrentValue(FrameworkElement.MarginProperty, value);
        SetCornerRadius(d2, radiusMap[orientation][CornerPosition.Last]);
    }

    /// <summary>
    /// A Border gets its own CornerRadius property set, and other elements go through
    /// CornerRadiusHelper. SetCurrentValue changes the effective value without replacing bindings.
    /// </summary>
    private static void SetCornerRadius(DependencyObject element, CornerRadius cornerRadius)
    {
        Border border = element as Border;
        if (border != null)
        {
            border.SetCurrentValue(Border.CornerRadiusProperty, cornerRadius);
        }
        else
        {
            CornerRadiusHelper.SetCornerRadius(element, cornerRadius);
        }
    }

    private void element_LostFocus(object sender, RoutedEventArgs e)
    {
        UIElement uIElement = sender as UIElement;
        if (uIElement != null)
        {
            Panel.SetZIndex(uIElement, 0);
        }
    }

    /// <summary>
    /// Raising the focused child to int.MaxValue lets its overlapped edge draw above its
    /// neighbours. LostFocus puts it back to 0.
    /// </summary>
    private void element_GotFocus(object sender, RoutedEventArgs e)
    {
        UIElement uIElement = sender as UIElement;
        if (uIElement != null)
        {
            Panel.SetZIndex(uIElement, int.MaxValue);
        }
    }

    private enum CornerPosition
    {
        Single,
        First,
        Middle,
        Last
    }
}
