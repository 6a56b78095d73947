/*
 * Content control that prepares its template root for animation and starts a transition when the
 * template is applied and whenever visibility changes while loaded. It also exposes a direction
 * and a storyboard as dependency properties.
 */
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace App.Controls
{
    public sealed partial class TransitionContentControl : System.Windows.Controls.ContentControl
    {
        private System.Windows.FrameworkElement? contentElement;

        public static readonly System.Windows.DependencyProperty TransitionModeProperty = System.Windows.DependencyProperty.Register(
            ResourceStringTable.GetString(1685439019), typeof(TransitionDirection), typeof(TransitionContentControl), new System.Windows.PropertyMetadata(TransitionDirection.Right2Left, OnTransitionModeChanged));

        /// <summary>
        /// Forwards the new direction from the static callback to the instance that changed.
        /// </summary>
        private static void OnTransitionModeChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            ((TransitionContentControl)d).OnTransitionModeChanged((TransitionDirection)e.NewValue);
        }

        public TransitionDirection TransitionMode
        {
            get => (TransitionDirection)GetValue(TransitionModeProperty);
            set => SetValue(TransitionModeProperty, value);
        }

        public static readonly System.Windows.DependencyProperty TransitionStoryboardProperty = System.Windows.DependencyProperty.Register(
            ResourceStringTable.GetString(1685439036), typeof(System.Windows.Media.Animation.Storyboard),
            typeof(TransitionContentControl), new System.Windows.PropertyMetadata(null));

        public System.Windows.Media.Animation.Storyboard? TransitionStoryboard
        {
            get => (System.Windows.Media.Animation.Storyboard?)GetValue(TransitionStoryboardProperty);
            set => SetValue(TransitionStoryboardProperty, value);
        }

        private static System.Windows.Media.Animation.Storyboard? sharedStoryboard;
        private System.Windows.Media.Animation.Storyboard? currentStoryboard;

        public TransitionContentControl()
        {
            // The visibility handler is attached on Loaded and removed on Unloaded, so
            // hidden/shown changes only trigger transitions while the control is in a live tree.
            // Each Loaded is paired with an Unloaded, so the handler is not stacked.
            Loaded += (sender, args) => { 
                IsVisibleChanged += OnIsVisibleChanged;
            };
            
            Unloaded += (sender, args) => { IsVisibleChanged -= OnIsVisibleChanged; };
        }

        private void OnIsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            StartTransition();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The first visual child is the root of the applied template. If it is not a
            // FrameworkElement, no transforms are installed.
            contentElement = System.Windows.Media.VisualTreeHelper.GetChild(this, 0) as System.Windows.FrameworkElement;

            if (contentElement != null)
            {
                // A centre origin makes scale and rotation pivot around the middle rather than the
                // top-left corner.
                contentElement.RenderTransformOrigin = new System.Windows.Point(.5, .5);

                // The transforms keep a fixed order (scale, skew, rotate, translate), so
                // animations can address each one by its index in Children.
                contentElement.RenderTransform = new System.Windows.Media.TransformGroup
                {
                    Children = { new System.Windows.Media.ScaleTransform(), new System.Windows.Media.SkewTransform(),
                        new System.Windows.Media.RotateTransform(),
                        new System.Windows.Media.TranslateTransform() }
                };
            }

            // Runs once the template root is known, so the first transition can use the transforms
            // installed above.
            StartTransition();
        }
    }
}
