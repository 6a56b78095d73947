/*
 * The program's window base (TransparentWindowBase in App.Controls is the same base). A style's
 * template may give it a main border (PART_MainBorder) and a title block (PART_TitleBlock, shown
 * while ShowTitle is true) that drags the window. BlowOffClusterFailures switches a window's
 * system backdrop off while it is moved or resized and back on when that ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using HandyControl.Tools.Interop;

namespace App
{
    [TemplatePart(Name = "PART_MainBorder", Type = typeof(Border))]
    [TemplatePart(Name = "PART_TitleBlock", Type = typeof(TextBlock))]
    public class AppWindowBase : Window
    {
        public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register(nameof(ShowTitle), typeof(bool), typeof(AppWindowBase), new PropertyMetadata(true));

        private TextBlock _titleBlock;

        public bool ShowTitle
        {
            get => (bool)GetValue(ShowTitleProperty);
            set => SetValue(ShowTitleProperty, value);
        }

        public override void OnApplyTemplate()
        {
            if (_titleBlock != null)
                _titleBlock.MouseLeftButtonDown -= OnTitleMouseLeftButtonDown;

            base.OnApplyTemplate();
            _titleBlock = GetTemplateChild("PART_TitleBlock") as TextBlock;

            if (_titleBlock != null)
                _titleBlock.MouseLeftButtonDown += OnTitleMouseLeftButtonDown;
        }

        /// <summary>
        /// Backdrop off (none) while a move or resize runs, the main-window backdrop when on; a
        /// window without a native handle yet is left alone.
        /// </summary>
        protected static void BlowOffClusterFailures(Window window, bool enable)
        {
            IntPtr hwnd = new WindowInteropHelper(window).Handle;

            if (hwnd != IntPtr.Zero)
                NativeMethods.DwmSetWindowAttribute(hwnd, InteropValues.DwmAttribute.DWMWA_SYSTEMBACKDROP_TYPE, enable ? 2 : 1);
        }

        private void OnTitleMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }
    }
}
