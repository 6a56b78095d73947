/*
 * Builds a borderless, transparent window whose content is a DetailsPanel with a hidden vertical
 * scrollbar and inertia, wrapping a top-aligned StackPanel that callers fill through
 * GetContentPanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace App;

public sealed class FlyoutWindow : AppWindowBase
{
    private Panel _contentPanel;

    internal FlyoutWindow()
    {
        WindowStyle = WindowStyle.None;
        AllowsTransparency = true;
        // The panel must be stored before Content is built, because GetContentPanel reads this
        // field.
        SetContentPanel(new StackPanel { VerticalAlignment = VerticalAlignment.Top });

        Content = new DetailsPanel()
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
            IsInertiaEnabled = true,
            Content = GetContentPanel()
        };
    }

    internal Panel GetContentPanel()
    {
        return _contentPanel;
    }

    internal void SetContentPanel(Panel panel)
    {
        _contentPanel = panel;
    }

    internal void PositionToWorkArea()
    {
        var rect = SystemParameters.WorkArea;

        Height = rect.Height;
        // Uses the current Width, so set Width first; the window then spans the full work-area
        // height, flush to its right edge.
        Left = rect.Right - Width;
        Top = 0;
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
        // Runs here because the native window handle exists only once the source is initialized.
        NativeMethods.SetRoundWindowPreference(WindowDpiHelper.GetHwndSource(this).CreateHandleRef());
    }
}
