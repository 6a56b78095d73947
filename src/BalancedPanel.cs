/*
 * Lays children out like a masonry wall: the primary length is split into equal groups, and each
 * child is dropped into whichever group has the least stacked length so far, so the group stacks
 * stay near the same length. MeasureOverride and ArrangeOverride share GetGroupCount and run the
 * same shortest-group choice. Because of this, children land in the groups that were counted
 * during measure, as long as their DesiredSize does not change in between. Every property is
 * registered with AffectsMeasure, so changing any of them triggers a full re-layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

public sealed class BalancedPanel : Panel
{
    /// <summary>
    /// The validator rejects any value below 1, so a fixed group count is always at least 1; only
    /// the AutoGroup path can yield 0.
    /// </summary>
    public static readonly DependencyProperty GroupsProperty = DependencyProperty.Register(ResourceStringTable.GetString(105073579), typeof(int), typeof(BalancedPanel), new FrameworkPropertyMetadata(DefaultValues.IntDefault, FrameworkPropertyMetadataOptions.AffectsMeasure), IsValidGroups);

    public static readonly DependencyProperty AutoGroupProperty = DependencyProperty.Register(ResourceStringTable.GetString(105080888), typeof(bool), typeof(BalancedPanel), new FrameworkPropertyMetadata(DefaultValues.BoolDefault, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public static readonly DependencyProperty DesiredLengthProperty = DependencyProperty.Register(ResourceStringTable.GetString(105080904), typeof(double), typeof(BalancedPanel), new FrameworkPropertyMetadata(DefaultValues.DoubleDefault, FrameworkPropertyMetadataOptions.AffectsMeasure), ValueValidators.IsValidLength);

    /// <summary>
    /// Reuses StackPanel's Orientation property with this panel's own metadata, so the default here
    /// is Horizontal and a change forces re-measure.
    /// </summary>
    public static readonly DependencyProperty OrientationProperty = StackPanel.OrientationProperty.AddOwner(typeof(BalancedPanel), new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

    public int Groups
    {
        get
        {
            return (int)GetValue(GroupsProperty);
        }
        set
        {
            SetValue(GroupsProperty, value);
        }
    }

    private static bool IsValidGroups(object value)
    {
        return (int)value >= 1;
    }

    public bool AutoGroup
    {
        get
        {
            return (bool)GetValue(AutoGroupProperty);
        }
        set
        {
            SetValue(AutoGroupProperty, DefaultValues.Box(value));
        }
    }

    public double DesiredLength
    {
        get
        {
            return (double)GetValue(DesiredLengthProperty);
        }
        set
        {
            SetValue(DesiredLengthProperty, value);
        }
    }

    public Orientation Orientation
    {
        get
        {
            return (Orientation)GetValue(OrientationProperty);
        }
        set
        {
            SetValue(OrientationProperty, value);
        }
    }

    /// <summary>
    /// In auto mode the result is the primary length divided by DesiredLength, truncated: 500 / 120
    /// gives 4. A primary length shorter than DesiredLength gives 0, and both layout passes then
    /// return early. A DesiredLength near zero falls back to Groups, which avoids dividing by zero.
    /// </summary>
    private int GetGroupCount(Orientation orientation, OrientedSize size)
    {
        if (!AutoGroup)
        {
            return Groups;
        }

        double desiredLength = DesiredLength;
        if (DoubleMath.IsNearZero(desiredLength))
        {
            return Groups;
        }

        return (int)(size.GetPrimaryLength() / desiredLength);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        Orientation orientation = Orientation;
        OrientedSize panelSize = new OrientedSize(orientation, finalSize);
        int groupCount = GetGroupCount(orientation, panelSize);
        if (groupCount < 1)
        {
            return finalSize;
        }

        // One running stacked length per group, all starting at 0.
        List<double> groupOffsets = new double[groupCount].ToList();
        double groupLength = panelSize.GetPrimaryLength() / groupCount;
        UIElementCollection children = InternalChildren;
        for (int i = 0, count = children.Count; i < count; i++)
        {
            UIElement child = children[i];
            if (child != null)
            {
                // Picks the group with the smallest running length, and IndexOf breaks ties toward
                // the lowest index. With offsets [40, 20, 20], the child goes to group 1.
                int group = groupOffsets.IndexOf(groupOffsets.Min());
                double offset = groupOffsets[group];
                OrientedSize childSize = new OrientedSize(orientation, child.DesiredSize);
                // The slot spans exactly one group on the primary axis and the child's own desired
                // length on the secondary axis.
                OrientedSize slotSize = new OrientedSize(orientation, groupLength, childSize.GetSecondaryLength());
                OrientedSize position = new OrientedSize(orientation, group * groupLength, offset);
                Size positionSize = position.ToSize();
                child.Arrange(new Rect(new Point(positionSize.Width, positionSize.Height), slotSize.ToSize()));
                groupOffsets[group] = offset + childSize.GetSecondaryLength();
            }
        }

        return finalSize;
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        Orientation orientation = Orientation;
        OrientedSize panelSize = new OrientedSize(orientation, availableSize);
        int groupCount = GetGroupCount(orientation, panelSize);
        if (groupCount < 1)
        {
            return availableSize;
        }

        List<double> groupOffsets = new double[groupCount].ToList();
        double groupLength = panelSize.GetPrimaryLength() / groupCount;
        // Guards against an unbounded or undefined available length, which would make every group
        // slot infinite.
        if (double.IsNaN(groupLength) || double.IsInfinity(groupLength))
        {
            return availableSize;
        }

        UIElementCollection children = InternalChildren;
        for (int i = 0, count = children.Count; i < count; i++)
        {
            UIElement child = children[i];
            if (child != null)
            {
                // Each child is measured against the whole available size, not against one group's
                // length.
                child.Measure(availableSize);
                OrientedSize childSize = new OrientedSize(orientation, child.DesiredSize);
                int group = groupOffsets.IndexOf(groupOffsets.Min());
                double offset = groupOffsets[group];
                groupOffsets[group] = offset + childSize.GetSecondaryLength();
            }
        }

        // Pairs the panel's available primary length with the longest group stack, taken from
        // groupOffsets.Max().
        panelSize = new OrientedSize(orientation, panelSize.GetPrimaryLength(), groupOffsets.Max());
        return panelSize.ToSize();
    }
}
