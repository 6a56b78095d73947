/*
 * A borderless, transparent window whose content is a top-aligned StackPanel wrapped in an inertia
 * scroll viewer with a hidden vertical scrollbar. PositionAtRightEdge stretches it to the full
 * work-area height against the screen's right edge. A backdrop is applied once the native window
 * handle exists.
 */
using System;
using System.Windows;
using System.Windows.Controls;

#nullable disable

namespace App.Controls
{
    public sealed class SidePanelWindow : TransparentWindowBase
    {
        internal SidePanelWindow()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;

            // The panel must be stored before the scroll viewer is built, because GetContentPanel
            // reads it here.
            SetContentPanel(new StackPanel() { VerticalAlignment = VerticalAlignment.Top });
            Content = new InertiaScrollViewer()
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Hidden,
                IsInertiaEnabled = true,
                Content = GetContentPanel()
            };
        }

        internal Panel GetContentPanel()
        {
            return contentPanel;
        }

        internal void SetContentPanel(Panel value)
        {
            contentPanel = value;
        }

        internal void PositionAtRightEdge()
        {
            var workArea = SystemParameters.WorkArea;

            Height = workArea.Height;
            // This uses the current Width, so the width must be set before the call. Top is 0, not
            // workArea.Top.
            Left = workArea.Right - Width;
            Top = 0;
        }

        private Panel contentPanel;
        /// <summary>
        /// The native handle is available only from this point on, so the backdrop cannot be
        /// applied in the constructor.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            var window = this;

            NativeWindowMethods.ApplyBackdrop(MicaHost.GetInteropHelper(window).CreateHandleRef());
        }
    }
}
