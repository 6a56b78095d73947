/*
 * Draws a shape's outline progressively by animating StrokeDashOffset over a dash pattern whose
 * dash and gap each equal the path length. Any change to geometry, length, duration, stretch or
 * stroke thickness rebuilds and restarts the storyboard, and setting IsPlaying to true also
 * restarts it from the beginning. Clearing IsPlaying only pauses the storyboard. Completion of the
 * current storyboard is forwarded as a bubbling Completed routed event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace App
{
    /// <summary>
    /// Left to right or left to right to left animation of path stroke of any shape
    /// </summary>
    public sealed class PipeMouse : Shape
    {
        /// <summary>
        /// Only this storyboard is tracked; it is replaced on every restart.
        /// </summary>
        private Storyboard? _currentAnimation;
        /// <summary>
        /// Length used for both the dash pattern and the offset keyframes of the running animation.
        /// </summary>
        private double _pathLength;

        public static readonly DependencyProperty DataProperty;

        public static readonly DependencyProperty PathLengthProperty;

        public static readonly DependencyProperty DurationProperty;

        public static readonly DependencyProperty IsPlayingProperty;

        /// <summary>
        /// RepeatBehavior property
        /// </summary>
        public static readonly DependencyProperty RepeatBehaviorProperty;

        /// <summary>
        /// FillBehavior property
        /// </summary>
        public static readonly DependencyProperty FillBehaviorProperty;

        /// <summary>
        /// Event fired when animation completes
        /// </summary>
        public static readonly RoutedEvent CompletedEvent;

        static PipeMouse()
        {
            DataProperty = DependencyProperty.Register("Data",
                typeof(System.Windows.Media.Geometry),
                typeof(PipeMouse),
                new FrameworkPropertyMetadata((System.Windows.Media.Geometry)null, OnDataChanged));

            PathLengthProperty = DependencyProperty.Register("PathLength", typeof(double), typeof(PipeMouse),
                new FrameworkPropertyMetadata(DefaultValues.PathLength, OnDataChanged));

            DurationProperty = DependencyProperty.Register("Duration", typeof(Duration), typeof(PipeMouse),
                new FrameworkPropertyMetadata(new Duration(TimeSpan.FromSeconds(2)), OnDataChanged));

            // True restarts the drawing from its start rather than resuming; false pauses the
            // current storyboard in place.
            IsPlayingProperty = DependencyProperty.Register("IsPlaying", typeof(bool), typeof(PipeMouse),
                new FrameworkPropertyMetadata(DefaultValues.IsPlaying, (d, e) =>
                {
                    var symbol = (PipeMouse)d;
                    if ((bool)e.NewValue)
                    {
                        symbol.ResetAndStartAnimation();
                    }
                    else
                    {
                        symbol._currentAnimation?.Pause();
                    }
                }));

            // Borrowed from Timeline with defaults Forever and Stop. These have no change
            // callback, so a new value is applied only at the next restart. Under Forever,
            // Completed never fires.
            RepeatBehaviorProperty = System.Windows.Media.Animation.Timeline.RepeatBehaviorProperty.AddOwner(typeof(PipeMouse), new PropertyMetadata(RepeatBehavior.Forever));
            FillBehaviorProperty = System.Windows.Media.Animation.Timeline.FillBehaviorProperty.AddOwner(typeof(PipeMouse), new PropertyMetadata(FillBehavior.Stop));
            CompletedEvent = EventManager.RegisterRoutedEvent("Completed", RoutingStrategy.Bubble, typeof(EventHandler), typeof(PipeMouse));
            StretchProperty.AddOwner(typeof(PipeMouse),
                new FrameworkPropertyMetadata(Stretch.Uniform, OnDataChanged));
            StrokeThicknessProperty.AddOwner(typeof(PipeMouse),
                new FrameworkPropertyMetadata(DefaultValues.StrokeThickness, OnDataChanged));
        }

        public PipeMouse()
        {
            Loaded += OnLoaded;
        }

        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as PipeMouse)?.ResetAndStartAnimation();
        }

        /// <summary>
        /// Geometry to draw
        /// </summary>
        public System.Windows.Media.Geometry Data
        {
            get { return (System.Windows.Media.Geometry)this.GetValue(DataProperty); }
            set { this.SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Null geometry is drawn as an empty shape.
        /// </summary>
        protected override System.Windows.Media.Geometry DefiningGeometry => this.Data ?? Geometry.Empty;

        /// <summary>
        /// Length of path to draw.
        /// </summary>
        public double PathLength
        {
            get { return (double)this.GetValue(PathLengthProperty); }
            set { this.SetValue(PathLengthProperty, value); }
        }

        public Duration Duration
        {
            get { return (Duration)this.GetValue(DurationProperty); }
            set { this.SetValue(DurationProperty, value); }
        }

        public bool IsPlaying
        {
            get { return (bool)this.GetValue(IsPlayingProperty); }
            set { this.SetValue(IsPlayingProperty, DefaultValues.Box(value)); }
        }

        public RepeatBehavior RepeatBehavior
        {
            get { return (RepeatBehavior)this.GetValue(RepeatBehaviorProperty); }
            set { this.SetValue(RepeatBehaviorProperty, value); }
        }

        public FillBehavior FillBehavior
        {
            get { return (FillBehavior)this.GetValue(FillBehaviorProperty); }
            set { this.SetValue(FillBehaviorProperty, value); }
        }

        /// <summary>
        /// Event raised when animation completes
        /// </summary>
        public event EventHandler Completed
        {
            add { base.AddHandler(CompletedEvent, value); }
            remove { base.RemoveHandler(CompletedEvent, value); }
        }

        /// <summary>
        /// Called when animation needs to be restarted because inputs of animation changed (any of animation's dependency properties changed)
        /// </summary>
        private void ResetAndStartAnimation()
        {
            // Nothing starts unless Duration holds a concrete TimeSpan and IsPlaying is true.
            if (Duration.HasTimeSpan == false || IsPlaying == false) return;
            // An explicit positive PathLength wins; otherwise the length is computed from the
            // geometry at the current actual size and stroke thickness, which can be near zero
            // before layout. In that case the method returns and OnLoaded gives it another
            // attempt.
            _pathLength = this.PathLength > 0d ? this.PathLength : GeometryExtensions.GetScaledPathLength(Data, new Size(ActualWidth, ActualHeight), StrokeThickness);
            if (DoubleMath.IsNearZero(_pathLength)) return;

            // With dash and gap both L and an offset of L, the gap covers the whole path, so the
            // outline starts hidden. This is also the base value the offset returns to when a Stop
            // fill ends the animation.
            this.StrokeDashOffset = this._pathLength;
            var dc = new DoubleCollection(new List<double>() { this._pathLength, this._pathLength });
            this.StrokeDashArray = dc;

            // The old storyboard is stopped and unhooked so only the current one forwards
            // Completed.
            _currentAnimation?.Stop();
            if (_currentAnimation != null)
            {
                _currentAnimation.Completed -= OnAnimationCompleted;
            }

            _currentAnimation = new Storyboard
            {
                RepeatBehavior = this.RepeatBehavior,
                FillBehavior = FillBehavior
            };
            _currentAnimation.Completed += OnAnimationCompleted;
            var dashAnimation = new DoubleAnimationUsingKeyFrames();
            dashAnimation.KeyFrames.Add(new LinearDoubleKeyFrame { Value = _pathLength, KeyTime = KeyTime.FromTimeSpan(TimeSpan.Zero) });
            // For L = 100, the offset runs 100 (hidden) to 50 (first half drawn) to 0 (fully
            // drawn). Under a Stop fill it continues to -50 (first half erased) and -100 (hidden
            // again). Otherwise it ends at 0 and the full outline stays drawn.
            dashAnimation.KeyFrames.Add(new LinearDoubleKeyFrame { Value = FillBehavior == FillBehavior.Stop ? -_pathLength : 0, KeyTime = KeyTime.FromTimeSpan(Duration.TimeSpan) });
            Storyboard.SetTarget(dashAnimation, this);
            Storyboard.SetTargetProperty(dashAnimation, new PropertyPath(StrokeDashOffsetProperty));
            _currentAnimation.Children.Add(dashAnimation);
            _currentAnimation.Begin();
        }

        /// <summary>
        /// Event handler for the current animation completions. Forwards the event.
        /// </summary>
        private void OnAnimationCompleted(object? sender, EventArgs e)
        {
            //forward Completed event to consumers
            this.RaiseEvent(new RoutedEventArgs(CompletedEvent));
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs after the element is loaded, so a computed path length can use the real size.
            this.ResetAndStartAnimation();
        }
    }
}
