/*
 * Base of the busy indicators drawn as a row of animated dots (DotsIndicator). The dots live in a
 * clipping single-cell panel that is the control's content; the derived control fills it and its
 * storyboard in RebuildDots, which runs again whenever a dot setting or the control's size changes.
 * IsRunning pauses and resumes the storyboard without rebuilding it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace App
{
    public abstract class AnimatedControlBase : ContentControl
    {
        public static readonly DependencyProperty IsRunningProperty = DependencyProperty.Register(
            "IsRunning", typeof(bool), typeof(AnimatedControlBase), new PropertyMetadata(DefaultValues.True, OnIsRunningChanged));

        public static readonly DependencyProperty DotCountProperty = DependencyProperty.Register(
            "DotCount", typeof(int), typeof(AnimatedControlBase), new PropertyMetadata(5, OnDotsChanged));

        /// <summary>Gap between two dots, in pixels.</summary>
        public static readonly DependencyProperty DotIntervalProperty = DependencyProperty.Register(
            "DotInterval", typeof(double), typeof(AnimatedControlBase), new PropertyMetadata(10.0, OnDotsChanged));

        public static readonly DependencyProperty DotDiameterProperty = DependencyProperty.Register(
            "DotDiameter", typeof(double), typeof(AnimatedControlBase), new PropertyMetadata(6.0, OnDotsChanged));

        /// <summary>Seconds one dot takes to cross the control.</summary>
        public static readonly DependencyProperty DotSpeedProperty = DependencyProperty.Register(
            "DotSpeed", typeof(double), typeof(AnimatedControlBase), new PropertyMetadata(4.0, OnDotsChanged));

        /// <summary>Milliseconds each dot starts after the one before it.</summary>
        public static readonly DependencyProperty DotDelayTimeProperty = DependencyProperty.Register(
            "DotDelayTime", typeof(double), typeof(AnimatedControlBase), new PropertyMetadata(80.0, OnDotsChanged));

        protected Storyboard storyboard;

        protected AnimatedControlBase()
        {
            StackPanel = new Grid { ClipToBounds = true };
            Content = StackPanel;
        }

        /// <summary>
        /// The panel the dots are placed in: one cell, so each dot's Margin alone sets where it is.
        /// </summary>
        protected Panel StackPanel { get; }

        public bool IsRunning
        {
            get => (bool)GetValue(IsRunningProperty);
            set => SetValue(IsRunningProperty, DefaultValues.Box(value));
        }

        public int DotCount
        {
            get => (int)GetValue(DotCountProperty);
            set => SetValue(DotCountProperty, value);
        }

        public double DotInterval
        {
            get => (double)GetValue(DotIntervalProperty);
            set => SetValue(DotIntervalProperty, value);
        }

        public double DotDiameter
        {
            get => (double)GetValue(DotDiameterProperty);
            set => SetValue(DotDiameterProperty, value);
        }

        public double DotSpeed
        {
            get => (double)GetValue(DotSpeedProperty);
            set => SetValue(DotSpeedProperty, value);
        }

        public double DotDelayTime
        {
            get => (double)GetValue(DotDelayTimeProperty);
            set => SetValue(DotDelayTimeProperty, value);
        }

        protected abstract void RebuildDots();

        /// <summary>
        /// A round dot of DotDiameter, filled with the control's Foreground (followed by binding).
        /// </summary>
        protected Ellipse GetEllipse(int index)
        {
            var ellipse = new Ellipse { Width = DotDiameter, Height = DotDiameter };
            ellipse.SetBinding(Shape.FillProperty, new Binding(nameof(Foreground)) { Source = this });
            return ellipse;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            // The dots' paths are worked out from ActualWidth.
            Rebuild();
        }

        private void Rebuild()
        {
            storyboard?.Stop();
            RebuildDots();
        }

        private static void OnDotsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((AnimatedControlBase)d).Rebuild();
        }

        private static void OnIsRunningChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (AnimatedControlBase)d;
            if (control.storyboard == null)
                return;
            if ((bool)e.NewValue)
                control.storyboard.Resume();
            else
                control.storyboard.Pause();
        }
    }
}
