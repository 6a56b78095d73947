/*
 * Moves a window by following the mouse. After AttachHandlers, each mouse move reads the screen
 * cursor position, captures the mouse on the first move, and shifts the window by how far the
 * cursor went since the last event. Releasing a mouse button or losing capture detaches the
 * handlers, which ends the drag.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using HandyControl.Tools.Interop;

internal sealed class WindowDragHandler
{
    private readonly Window window;
    private InteropValues.POINT? lastPoint;

    public WindowDragHandler(Window window)
    {
        this.window = window;
    }

    public void AttachHandlers()
    {
        UIElement element = window;
        element.PreviewMouseMove += OnPreviewMouseMove;
        element.PreviewMouseUp += OnPreviewMouseUp;
        element.LostMouseCapture += OnLostMouseCapture;
    }

    public void DetachHandlers()
    {
        UIElement element = window;
        element.PreviewMouseMove -= OnPreviewMouseMove;
        element.PreviewMouseUp -= OnPreviewMouseUp;
        element.LostMouseCapture -= OnLostMouseCapture;
    }

    private void OnLostMouseCapture(object sender, MouseEventArgs e)
    {
        DetachHandlers();
    }

    private void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
    {
        DetachHandlers();
        window.ReleaseMouseCapture();
    }

    private void OnPreviewMouseMove(object sender, MouseEventArgs e)
    {
        InteropValues.POINT point;
        NativeMethods.GetCursorPos(out point);
        if (!lastPoint.HasValue)
        {
            lastPoint = point;
            // Capture keeps the moves and the button release coming to the window even when the
            // cursor leaves it.
            window.CaptureMouse();
        }
        int deltaX = point.X - lastPoint.Value.X;
        int deltaY = point.Y - lastPoint.Value.Y;
        // Steps of 60 pixels or more on either axis are skipped: a delta of (5, -3) moves the
        // window, but (70, 0) does not. lastPoint still updates, so the next move is measured from
        // here.
        if (Math.Abs(deltaX) < 60 && Math.Abs(deltaY) < 60)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            InteropValues.RECT rect;
            NativeMethods.GetWindowRect(handle, out rect);
            // The new top-left corner is the current window rectangle offset by the delta.
            NativeMethods.SetWindowPos(handle, IntPtr.Zero, rect.Left + deltaX, rect.Top + deltaY, 0, 0, 5);
        }
        lastPoint = point;
    }
}
