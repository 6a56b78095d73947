/*
 * A Thumb with a Content property whose drag is started and ended from code through BeginDrag and
 * EndDrag, not by mouse movement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace App
{
    public sealed class DragThumb : System.Windows.Controls.Primitives.Thumb
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(ResourceStringTable.GetString(105075206), typeof(object), typeof(DragThumb), new PropertyMetadata(null));
        public object Content
        {
            get { return (object)GetValue(ContentProperty); } set { this.SetValue(ContentProperty, value); }
        }
        /// <summary>
        /// Because this override is empty, Thumb's own mouse-move handling, which raises DragDelta,
        /// never runs.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
        }
        public void BeginDrag()
        {
            this.IsDragging = true;
            this.Focus();
            this.CaptureMouse();
            // Raises a synthetic left-button press so Preview handlers react as if the user had
            // pressed on the thumb.
            RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, MouseButton.Left) { RoutedEvent = PreviewMouseLeftButtonDownEvent, Source = this });
        }
        public void EndDrag()
        {
            // CancelDrag clears IsDragging and releases mouse capture before the matching release
            // event is raised.
            this.CancelDrag();
            RaiseEvent(new MouseButtonEventArgs(Mouse.PrimaryDevice, Environment.TickCount, MouseButton.Left) { RoutedEvent = PreviewMouseLeftButtonUpEvent });
        }
    }
}
