/*
 * Metadata of a geometry shape's dependency properties: besides the WPF options it carries
 * (AffectsRender), a new value makes the GeometryShape it is set on lay its geometry out again,
 * because the outline depends on the value.
 */
using System.Windows;

public sealed class RenderInvalidationMetadata : FrameworkPropertyMetadata
{
    public RenderInvalidationMetadata(object defaultValue, MetadataFlags flags)
        : base(defaultValue, (FrameworkPropertyMetadataOptions)flags, OnValueChanged)
    {
    }

    private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is GeometryShape shape)
        {
            shape.InvalidateGeometry(InvalidateFlags.Layout);
        }
    }
}
