/*
 * Lays out children one after another in a single row or column. Measure gives each child
 * unlimited room along the stacking axis and the panel's constraint across it. It then sums the
 * children's desired lengths along the axis and takes the largest desired size across it. Arrange
 * places each child at a running offset, giving it its desired length along the axis and the
 * larger of the panel's size and its own desired size across the axis.
 */
using System;
using System.Windows;
using System.Windows.Controls;
namespace App.Controls
{
    public class OrientedStackPanel : Panel
    {
        /// <summary>
        /// Reuses StackPanel's Orientation property identifier with a default of Vertical and
        /// AffectsMeasure, so changing the orientation triggers a new measure and arrange of the
        /// panel.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = StackPanel.OrientationProperty.AddOwner(typeof(OrientedStackPanel), new FrameworkPropertyMetadata(Orientation.Vertical, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public Orientation Orientation
        {
            get
            {
                return (Orientation)base.GetValue(OrientationProperty);
            }
            set
            {
                base.SetValue(OrientationProperty, value);
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            UIElementCollection internalChildren = base.InternalChildren;
            Size result = default(Size);
            Size availableSize = constraint;
            int index;
            int count;
            if (Orientation == Orientation.Horizontal)
            {
                // Example: two children desiring 30x10 and 50x20 give a panel size of 80 wide by
                // 20 high.
                availableSize.Width = double.PositiveInfinity;
                index = 0;
                count = internalChildren.Count;
                while (index < count)
                {
                    UIElement uIElement = internalChildren[index];
                    // Null entries are skipped and add nothing to the panel's size.
                    if (uIElement != null)
                    {
                        uIElement.Measure(availableSize);
                        Size desiredSize = uIElement.DesiredSize;
                        result.Width += desiredSize.Width;
                        result.Height = Math.Max(result.Height, desiredSize.Height);
                    }
                    index++;
                }
            }
            else
            {
                availableSize.Height = double.PositiveInfinity;
                index = 0;
                count = internalChildren.Count;
                while (index < count)
                {
                    UIElement uIElement = internalChildren[index];
                    if (uIElement != null)
                    {
                        uIElement.Measure(availableSize);
                        Size desiredSize = uIElement.DesiredSize;
                        result.Width = Math.Max(result.Width, desiredSize.Width);
                        result.Height += desiredSize.Height;
                    }
                    index++;
                }
            }
            // Along the stacking axis the result is the plain sum and may exceed the constraint.
            return result;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            UIElementCollection internalChildren = base.InternalChildren;
            // The rect starts at the origin; before each child is arranged, the offset moves by
            // the previous child's desired length. Example: vertical heights 10, 25 and 15 give Y
            // offsets of 0, 10 and 35.
            Rect rect = new Rect(finalSize);
            double previousSize = 0.0;
            if (Orientation == Orientation.Horizontal)
            {
                int index = 0;
                int count = internalChildren.Count;
                while (index < count)
                {
                    UIElement uIElement = internalChildren[index];
                    if (uIElement != null)
                    {
                        rect.X += previousSize;
                        previousSize = (rect.Width = uIElement.DesiredSize.Width);
                        // Taking the maximum stretches a child to fill the panel's height, but a
                        // child taller than the panel still gets its full desired height.
                        rect.Height = Math.Max(finalSize.Height, uIElement.DesiredSize.Height);
                        uIElement.Arrange(rect);
                    }
                    index++;
                }
            }
            else
            {
                int index = 0;
                int count = internalChildren.Count;
                while (index < count)
                {
                    UIElement uIElement = internalChildren[index];
                    if (uIElement != null)
                    {
                        rect.Y += previousSize;
                        previousSize = (rect.Height = uIElement.DesiredSize.Height);
                        rect.Width = Math.Max(finalSize.Width, uIElement.DesiredSize.Width);
                        uIElement.Arrange(rect);
                    }
                    index++;
                }
            }
            // Returns the size it was given, whatever the total length of the children.
            return finalSize;
        }
    }
}
