/*
 * Builds a flat panel painted with a VisualBrush of the given element and sized to the element's
 * measured aspect ratio. The panel is placed by a rotation about the Y axis followed by a
 * translation. Its placement depends only on its slot index relative to a target index: the target
 * faces forward and sits nearer the viewer, while the others turn edge-on and move aside. Animate
 * moves the same rotation and translation objects to the placement for a new target.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

/// <summary>
/// A UI element painted with a VisualBrush onto a square ModelVisual3D,
/// rotated and translated according to its slot.
/// </summary>
public sealed class RotatingVisual3D : ModelVisual3D
{
    private readonly AxisAngleRotation3D _rotation;

    private readonly TranslateTransform3D _translation;

    private readonly Model3DGroup _group;

    private readonly UIElement _element;

    private int _slotIndex;

    /// <summary>
    /// The slot index is set first because the three Target helpers read it. The element is
    /// measured before MakeMesh reads its DesiredSize, and measuring with infinite space yields its
    /// natural size.
    /// </summary>
    public RotatingVisual3D(int slotIndex, int targetIndex, UIElement element)
    {
        SetSlotIndex(slotIndex);
        _element = element;
        _element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
        _rotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), TargetModVal(targetIndex));
        _translation = new TranslateTransform3D(TargetXVal(targetIndex), 0, TargetZVal(targetIndex));
        var transform = new Transform3DGroup();
        transform.Children.Add(new RotateTransform3D(_rotation));
        transform.Children.Add(_translation);
        _group = new Model3DGroup();
        _group.Children.Add(new GeometryModel3D(MakeMesh(), new DiffuseMaterial(new VisualBrush(element))));
        _group.Transform = transform;
        Content = _group;
    }

    /// <summary>
    /// Horizontal spacing per slot index, added to every panel's X position.
    /// </summary>
    internal static readonly double OffsetScale = 0.2;

    /// <summary>
    /// Duration passed to each animation that Animate starts.
    /// </summary>
    internal static readonly double DurationMs = 400;

    internal int GetSlotIndex() => _slotIndex;

    internal void SetSlotIndex(int index) => _slotIndex = index;

    private static MeshGeometry3D MakeMeshSquare(Point3D lowerLeft, Point3D lowerRight, Point3D upperRight, Point3D upperLeft)
    {
        var positions = new Point3DCollection();
        positions.Add(lowerLeft); // 0, front view lower left corner
        positions.Add(lowerRight); // 1, front view lower right corner
        positions.Add(upperRight); // 2, front view upper right corner
        positions.Add(upperLeft); // 3, front view upper left corner

        // Two triangles, 0-1-2 and 2-3-0, cover the quad.
        var indices = new Int32Collection { 0, 1, 2, 2, 3, 0 };

        // V runs from 1 at the bottom corners to 0 at the top, so the element appears upright on
        // the panel.
        var textureCoordinates = new PointCollection()
        {
            new Point(0x00u, y: 1),
            new Point(1u, 1),
            new Point(1u, y: 0),
            new Point(0x00u, y: 0),
            new Point(1u, y: 0),
            new Point(1u, 1)
        };

        var normals = new Vector3DCollection
        {
            VectorMath.ComputeNormal(lowerLeft, lowerRight, upperRight),
            VectorMath.ComputeNormal(upperRight, upperLeft, lowerLeft)
        };

        var mesh = new MeshGeometry3D
        {
            Positions = positions,
            TriangleIndices = indices,
            TextureCoordinates = textureCoordinates,
            Normals = normals
        };
        // Freezing makes the mesh unchangeable once it is built.
        mesh.Freeze();

        return mesh;
    }

    /// <summary>
    /// Shrinks the 2 by 2 square along its shorter side so that the panel keeps the element's
    /// aspect ratio. Example: a 200 by 100 element gives a vertical inset of 1 - 100/200 = 0.5, so
    /// the panel spans -1 to 1 in X and -0.5 to 0.5 in Y.
    /// </summary>
    private Geometry3D MakeMesh()
    {
        var size = _element.DesiredSize;
        var horizontalInset = size.Width > size.Height ? 0 : 1 - size.Width / size.Height;
        var verticalInset = size.Width < size.Height ? 0 : 1 - size.Height / size.Width;

        return MakeMeshSquare(
            new Point3D(-1 + horizontalInset, -1 + verticalInset, 0),
            new Point3D(1 - horizontalInset, -1 + verticalInset, 0),
            new Point3D(1 - horizontalInset, 1 - verticalInset, 0),
            new Point3D(-1 + horizontalInset, 1 - verticalInset, 0));
    }

    /// <summary>
    /// Slots after the target turn to -90 degrees, slots before it turn to +90, and the target
    /// itself faces 0.
    /// </summary>
    private double TargetModVal(int targetValue)
    {
        return Math.Sign(GetSlotIndex() - targetValue) * -90;
    }

    /// <summary>
    /// Example: slot 3 with target 1 gives 3 * 0.2 + 1.5 = 2.1, while target slot 1 itself gives
    /// 0.2 with no side shift.
    /// </summary>
    private double TargetXVal(int targetValue)
    {
        var offset = GetSlotIndex() * OffsetScale;

        return offset + (Math.Sign(GetSlotIndex() - targetValue) * 1.5);
    }

    /// <summary>
    /// Only the target panel moves forward in Z, by 1.
    /// </summary>
    private double TargetZVal(int targetValue) => GetSlotIndex() == targetValue ? 1 : 0;

    /// <summary>
    /// Rotation, X and Z all animate with the same duration. The slot index does not change, so the
    /// target alone decides the new pose.
    /// </summary>
    internal void Animate(int targetValue)
    {
        _rotation.BeginAnimation(
            AxisAngleRotation3D.AngleProperty,
            AnimationHelper.CreateDoubleAnimation(TargetModVal(targetValue), DurationMs));
        _translation.BeginAnimation(
            TranslateTransform3D.OffsetXProperty,
            AnimationHelper.CreateDoubleAnimation(TargetXVal(targetValue), DurationMs));
        _translation.BeginAnimation(
            TranslateTransform3D.OffsetZProperty,
            AnimationHelper.CreateDoubleAnimation(TargetZVal(targetValue), DurationMs));
    }

    /// <summary>
    /// Checks with Equals whether any GeometryModel3D in this panel uses the given mesh, so a
    /// caller holding a mesh can find the panel that owns it; the panel built here holds exactly
    /// one such model.
    /// </summary>
    internal bool ContainsGeometry(MeshGeometry3D geometry)
    {
        foreach (var model in _group.Children)
        {
            if (model is not GeometryModel3D candidate)
            {
                continue;
            }

            if (Equals(candidate.Geometry, geometry))
            {
                return true;
            }
        }

        return false;
    }
}
