/*
 * Shows arbitrary content in a borderless, transparent window pinned to the lower-right of the
 * work area, with an entry effect picked by ToastAnimation. ShowToast builds the window, shows it,
 * positions it and, unless keepOpen is set, starts a one-second timer that closes it after six
 * ticks without the mouse over it. OnClosing cancels the first close for animated kinds, runs the
 * exit animation and lets its Completed handler close again, which then passes.
 * ProgressToggleButton only stores a progress value and style for templates to use.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace App;

public sealed class ToastWindow2 : Window
{
    /// <summary>
    /// Counts consecutive one-second ticks with the pointer away from the window, and is reset to
    /// zero whenever the pointer is over it.
    /// </summary>
    private int _hold = 0;
    private DispatcherTimer _timer;
    private ToastAnimation _notificationType;
    /// <summary>
    /// Set once an exit animation has started, so the Close issued when it finishes is not
    /// cancelled a second time.
    /// </summary>
    private bool _animated;

    public ToastWindow2()
    {
        WindowStyle = WindowStyle.None;
        // Set in the constructor because WPF rejects changing AllowsTransparency after the window
        // has been shown.
        AllowsTransparency = true;
    }

    private ToastAnimation NotificationType() => _notificationType;
    private void SetNotificationType(ToastAnimation value)
    {
        _notificationType = value;
    }

    public static ToastWindow2 ShowToast(object content, ToastAnimation nt, bool keepOpen)
    {
        // Starting at zero opacity keeps the window hidden during Show, and gives the Fade case
        // its starting value.
        var popup = new ToastWindow2() { Content = content, Opacity = 0 };
        popup.SetNotificationType(nt);

        void set(ToastWindow2 window)
        {
            // Show runs first so ActualWidth and ActualHeight are laid out before the position is
            // computed from them.
            window.Show();
            var rect = SystemParameters.WorkArea;
            // With a 1920x1040 work area and a 300x100 window, left is 1620 and top is 940.
            var left = rect.Width - window.ActualWidth;
            var top = rect.Height - window.ActualHeight;

            switch (nt)
            {
                case ToastAnimation.Bottom:
                    window.Opacity = 1;
                    window.Left = left;
                    window.Top = top;
                    break;

                case ToastAnimation.Right:
                    window.Opacity = 1;
                    // Starts at the work area's right edge and animates Left back to the computed
                    // corner.
                    window.Left = rect.Width;
                    window.Top = top;
                    window.BeginAnimation(LeftProperty, AnimationHelper.CreateDoubleAnimation(left, 200));
                    break;

                case ToastAnimation.Top:
                    window.Opacity = 1;
                    window.Left = left;
                    // Starts at the work area's bottom edge and animates Top up to the computed
                    // corner.
                    window.Top = rect.Height;
                    window.BeginAnimation(TopProperty, AnimationHelper.CreateDoubleAnimation(top, 200));
                    break;

                case ToastAnimation.Fade:
                    window.Left = left;
                    window.Top = top;
                    window.BeginAnimation(OpacityProperty,
                        AnimationHelper.CreateDoubleAnimation(1, 200));
                    break;

                default:
                    window.Opacity = 1;
                    window.Left = left;
                    window.Top = top;
                    break;
            }

            if (!keepOpen)
            {
                window.AutoClose();
            }
        }

        set(popup);

        return popup;
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        base.OnClosing(e);

        // On the second pass the exit animation has already run, so the close goes ahead.
        if (_animated)
            return;

        var rect = SystemParameters.WorkArea;

        switch (NotificationType())
        {
            case ToastAnimation.Right:
                var rightAnimation = AnimationHelper.CreateDoubleAnimation(rect.Width, 200);
                rightAnimation.Completed += AnimationCompleted;
                this.BeginAnimation(LeftProperty, rightAnimation);
                // Cancelling keeps the window open while it animates out. Bottom and unknown kinds
                // close at once.
                e.Cancel = true;
                _animated = true;
                break;

            case ToastAnimation.Top:
                var topAnimation = AnimationHelper.CreateDoubleAnimation(rect.Height, 200);
                topAnimation.Completed += AnimationCompleted;
                this.BeginAnimation(TopProperty, topAnimation);
                e.Cancel = true;
                _animated = true;
                break;


            case ToastAnimation.Fade:
                var fadeAnimation = AnimationHelper.CreateDoubleAnimation(0, 200);
                fadeAnimation.Completed += AnimationCompleted;
                this.BeginAnimation(OpacityProperty, fadeAnimation);
                e.Cancel = true;
                _animated = true;
                break;

            default:
                break;
        }
    }

    private void AnimationCompleted(object sender, EventArgs e)
    {
        Close();
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);

        if (_timer != null)
        {
            _timer.Stop();
            _timer.Tick -= Timer_Tick;
        }
    }

    private void AutoClose()
    {
        _timer = new DispatcherTimer()
        {
            Interval = TimeSpan.FromSeconds(1)
        };
        _timer.Tick += Timer_Tick;
        _timer.Start();
    }

    private void Timer_Tick(object? sender, EventArgs e)
    {
        // Hovering restarts the count. After the pointer leaves, the sixth tick in a row closes
        // the window, about six seconds later.
        if (IsMouseOver)
        {
            _hold = 0;
        }
        else
        {
            _hold++;

            if (_hold >= 6)
            {
                Close();
            }
        }
    }
}

public sealed class ProgressToggleButton : ToggleButton
{
    public static readonly DependencyProperty ProgressStyleProperty =
        DependencyProperty.Register(nameof(ProgressStyle), typeof(Style), typeof(ProgressToggleButton));
    /// <summary>
    /// Defaults to 0.0, and any double is accepted because no coercion or validation is registered.
    /// </summary>
    public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register(nameof(Progress),
        typeof(double), typeof(ProgressToggleButton), new PropertyMetadata(0.0));

    public Style ProgressStyle
    {
        get => (Style)GetValue(ProgressStyleProperty);
        set => SetValue(ProgressStyleProperty, value);
    }

    public double Progress
    {
        get => (double)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }
}
