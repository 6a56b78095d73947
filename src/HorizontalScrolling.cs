/*
 * Lets a ScrollViewer scroll sideways with the mouse wheel through an attached boolean property.
 * Whenever the property's value changes, the change callback checks that the target is a viewer and
 * subscribes to the viewer's PreviewMouseWheel while the value is true, unsubscribing otherwise.
 * While subscribed, each wheel notch moves the viewer one line left or right through a small
 * handler object created for that notch.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

sealed class HorizontalScrolling
{
    /// <summary>
    /// The default is false, so the first time XAML or SetUseHorizontalScrolling sets it to true,
    /// the callback runs and wiring happens.
    /// </summary>
    public static readonly DependencyProperty UseHorizontalScrollingProperty = DependencyProperty.RegisterAttached(ResourceStringTable.GetString(105035073), typeof(bool), typeof(HorizontalScrolling), new PropertyMetadata(false, new PropertyChangedCallback(OnUseHorizontalScrollingChanged)));
    private static void OnUseHorizontalScrollingChanged(System.Windows.DependencyObject target, System.Windows.DependencyPropertyChangedEventArgs e)
    {
        ScrollViewerHandler handler = new ScrollViewerHandler();

        handler.Viewer = target as System.Windows.Controls.ScrollViewer;
        // The property only works on ScrollViewer, so attaching it to any other element throws
        // instead of failing silently.
        if (handler.Viewer == null)
        {
            throw new System.ArgumentException(ResourceStringTable.GetString(105035106));
        }
        handler.Viewer.PreviewMouseWheel -= new System.Windows.Input.MouseWheelEventHandler(OnViewerPreviewMouseWheel);
        if ((bool)e.NewValue)
        {
            handler.Viewer.PreviewMouseWheel += new System.Windows.Input.MouseWheelEventHandler(OnViewerPreviewMouseWheel);
        }
    }

    private static void OnViewerPreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
        ScrollViewerHandler handler = new ScrollViewerHandler();
        handler.Viewer = (System.Windows.Controls.ScrollViewer)sender;
        handler.OnPreviewMouseWheel(sender, e);
    }

    public static void SetUseHorizontalScrolling(ScrollViewer viewer, bool value)
    {
        viewer.SetValue(HorizontalScrolling.UseHorizontalScrollingProperty, value);
    }

    public static bool GetUseHorizontalScrolling(ScrollViewer viewer)
    {
        return (bool)viewer.GetValue(HorizontalScrolling.UseHorizontalScrollingProperty);
    }

    private sealed class ScrollViewerHandler
    {
        public System.Windows.Controls.ScrollViewer Viewer;

        internal void OnPreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // A negative Delta (wheel rolled toward the user) scrolls right. A positive Delta, and
            // also a zero Delta, scrolls left.
            if (e.Delta < 0)
            {
                this.Viewer.LineRight();
            }
            else
            {
                this.Viewer.LineLeft();
            }
        }
    }
}
