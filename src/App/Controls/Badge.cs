/*
 * A content control that shows an integer Value as Text and caps the shown number at Maximum.
 * Changing Value recomputes Text and raises the bubbling ValueChanged routed event, but only once
 * the control is initialized. Changing Maximum recomputes Text in the same way but raises no
 * event. Text is therefore derived state that both callbacks keep in step.
 */
using System;
using System.Windows;
using System.Windows.Controls;

#nullable disable

namespace App.Controls
{
    public sealed class Badge : ContentControl
    {
        /// <summary>
        /// Bubbling routing lets any ancestor element handle ValueChanged, not only direct
        /// subscribers of the badge.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<ValueEventArgs<int>>), typeof(Badge));

        /// <summary>
        /// Text is normally written only by the two change callbacks. A value set on it directly
        /// stays until Value or Maximum next changes.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(Badge), new PropertyMetadata("0"));
        /// <summary>
        /// WPF calls OnValueChanged only when the effective value really changes, so assigning the
        /// same number twice raises no event.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int), typeof(Badge), new PropertyMetadata(DefaultValues.BoxedZero, OnValueChanged));
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register("Status", typeof(StatusKind), typeof(Badge), new PropertyMetadata(StatusKind.Text));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(int), typeof(Badge), new PropertyMetadata(DefaultValues.MaximumDefaultBox, OnMaximumChanged));
        public static readonly DependencyProperty BadgeMarginProperty = DependencyProperty.Register("BadgeMargin", typeof(Thickness), typeof(Badge), new PropertyMetadata(default(Thickness)));
        public static readonly DependencyProperty ShowBadgeProperty = DependencyProperty.Register("ShowBadge", typeof(bool), typeof(Badge), new PropertyMetadata(DefaultValues.FalseBox));
        
        public event EventHandler<ValueEventArgs<int>> ValueChanged
        {
            add
            {
                AddHandler(ValueChangedEvent, value);
            }
            remove
            {
                RemoveHandler(ValueChangedEvent, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// With Maximum 99, a Value of 150 gives "99+", while a Value of 99 gives "99", because the
        /// test is strictly greater than.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Badge badge = (Badge)d;
            int value = (int)e.NewValue;

            // SetCurrentValue changes the shown value without replacing a binding or local value
            // that may already be set on Text.
            badge.SetCurrentValue(TextProperty, value > badge.Maximum ? $"{badge.Maximum}+" : value.ToString());

            // Values assigned while the element is still being built, for example from markup,
            // update Text without raising ValueChanged.
            if (badge.IsInitialized)
            {
                // The new value is stored on the args before raising, so handlers read it from the
                // event args.
                ValueEventArgs<int> args = new ValueEventArgs<int>(ValueChangedEvent, badge);
                args.SetValue(value);
                badge.RaiseEvent(args);
            }
        }

        public int Value
        {
            get
            {
                return (int)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public StatusKind Status
        {
            get
            {
                return (StatusKind)GetValue(StatusProperty);
            }
            set
            {
                SetValue(StatusProperty, value);
            }
        }

        /// <summary>
        /// Keeps Text consistent when the cap moves, for example a Value of 120 shows "100+" under
        /// Maximum 100 and "120" under Maximum 200.
        /// </summary>
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Badge badge = (Badge)d;
            int value = badge.Value;

            badge.SetCurrentValue(TextProperty, value > badge.Maximum ? $"{badge.Maximum}+" : value.ToString());
        }

        public int Maximum
        {
            get
            {
                return (int)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }

        public Thickness BadgeMargin
        {
            get
            {
                return (Thickness)GetValue(BadgeMarginProperty);
            }
            set
            {
                SetValue(BadgeMarginProperty, value);
            }
        }

        public bool ShowBadge
        {
            get
            {
                return (bool)GetValue(ShowBadgeProperty);
            }
            set
            {
                SetValue(ShowBadgeProperty, value);
            }
        }

        /// <summary>
        /// Returning null turns off layout clipping, so badge content can draw outside the
        /// control's layout slot.
        /// </summary>
        protected override System.Windows.Media.Geometry GetLayoutClip(Size layoutSlotSize)
        {
            return null;
        }
    }
}
