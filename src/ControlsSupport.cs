/*
 * Small types the controls, converters and helpers of the program use: enums, interfaces, event
 * args and static helpers, each with only the members its callers use.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Media3D;

/// <summary>
/// Screen-width bands of the 24-column grid, from narrowest to widest; Auto means no span.
/// </summary>
public enum ScreenSize
{
    Xs,
    Sm,
    Md,
    Lg,
    Xl,
    Xxl,
    Auto
}

/// <summary>
/// Anything that yields a value for a progress x between 0 and 1.
/// </summary>
public interface Interpolatable<T>
{
    T Interpolate(double x);
}

/// <summary>
/// Builds an image object for a text.
/// </summary>
public interface ImageGenerator
{
    object CreateImage(string text);
}

/// <summary>
/// Carries the old and the new target of an ElementNameResolver.
/// </summary>
public sealed class ChangeEventArgs : EventArgs
{
    public ChangeEventArgs(DependencyObject oldTarget, DependencyObject newTarget)
    {
        OldTarget = oldTarget;
        NewTarget = newTarget;
    }

    public DependencyObject OldTarget { get; }

    public DependencyObject NewTarget { get; }
}

internal static class ElementHelper
{
    public static bool IsElementLoaded(FrameworkElement element)
    {
        return element.IsLoaded;
    }
}

/// <summary>
/// Release stages of a build.
/// </summary>
public enum ReleaseStage
{
    Alpha,
    Beta,
    Final,
    Patch
}

/// <summary>
/// The five fixed formats of StringExtensions.MatchesPatternType; callers use them only by number.
/// </summary>
public enum PatternType
{
    Pattern0,
    Pattern1,
    Pattern2,
    Pattern3,
    Pattern4
}

/// <summary>
/// Reads a public field of this object by name; StringExtensions looks its patterns up through it.
/// A name that no field carries gives null.
/// </summary>
public sealed class FieldValueReader
{
    public object GetFieldValue(string name)
    {
        return GetType().GetField(name)?.GetValue(this);
    }
}

/// <summary>
/// The event id an ErrorRecord carries.
/// </summary>
public enum EventID
{
    None
}

/// <summary>
/// Makes the boolean ErrorRecord results of a validation: true with an empty message on success,
/// false with the reason on failure.
/// </summary>
public abstract class ResultFactory
{
    public static ErrorRecord<bool> Success(string message)
    {
        var result = new ErrorRecord<bool> { Message = message };
        result.SetValue(true);
        return result;
    }

    public static ErrorRecord<bool> Failure(string message)
    {
        var result = new ErrorRecord<bool> { Message = message };
        result.SetValue(false);
        return result;
    }
}

/// <summary>
/// The level of an ItemDescriptor; the descriptor casts it from the level number and no caller
/// names a member.
/// </summary>
public enum ItemKind3
{
}

/// <summary>
/// A record item as the native TYPED_DATA array carries it: id, flags, length and bytes.
/// </summary>
public sealed class Item
{
    private short flags;

    private int length;

    public int Id { get; set; }

    public byte[] Value { get; set; }

    public short GetFlags() => flags;

    public void SetFlags(short value)
    {
        flags = value;
    }

    public int GetLength() => length;

    public void SetLength(int value)
    {
        length = value;
    }
}

/// <summary>
/// Holds the value last applied; TypedMapper narrows it to its type.
/// </summary>
public abstract class MapperBase
{
    private object value;

    internal virtual void Apply(object oldValue, object newValue)
    {
        value = newValue;
    }

    public object GetValue() => value;
}

internal static class ExceptionFactory
{
    public static Exception CreateDisposedException()
    {
        return new ObjectDisposedException(null);
    }
}

/// <summary>
/// The list separator for numbers of a culture: ';' where the decimal separator is a comma, ','
/// otherwise.
/// </summary>
internal static class DelimitedTokenizer
{
    public static char GetListSeparator(CultureInfo culture)
    {
        NumberFormatInfo format = NumberFormatInfo.GetInstance(culture);
        return format.NumberDecimalSeparator.Length > 0 && format.NumberDecimalSeparator[0] == ',' ? ';' : ',';
    }
}

/// <summary>
/// A size seen along an orientation: the primary length runs along it (Width when horizontal), the
/// secondary length across it.
/// </summary>
internal struct OrientedSize
{
    private readonly Orientation orientation;

    private double primary;

    private double secondary;

    public OrientedSize(Orientation orientation, Size size)
        : this(orientation, orientation == Orientation.Horizontal ? size.Width : size.Height, orientation == Orientation.Horizontal ? size.Height : size.Width)
    {
    }

    public OrientedSize(Orientation orientation, double primary, double secondary)
    {
        this.orientation = orientation;
        this.primary = primary;
        this.secondary = secondary;
    }

    public double GetPrimaryLength() => primary;

    public double GetSecondaryLength() => secondary;

    public Size ToSize()
    {
        return orientation == Orientation.Horizontal ? new Size(primary, secondary) : new Size(secondary, primary);
    }
}

internal static class ValueValidators
{
    /// <summary>
    /// A finite double.
    /// </summary>
    public static bool IsValidDouble(object value)
    {
        double d = (double)value;
        return !double.IsNaN(d) && !double.IsInfinity(d);
    }

    /// <summary>
    /// A finite length of zero or more.
    /// </summary>
    public static bool IsValidLength(object value)
    {
        return IsValidDouble(value) && (double)value >= 0.0;
    }
}

internal static class BooleanExtensions
{
    public static Visibility BooleanToVisibility(this bool value)
    {
        return value ? Visibility.Visible : Visibility.Collapsed;
    }
}

internal static class VectorMath
{
    /// <summary>
    /// The unit normal of the triangle p0, p1, p2, facing the side from which the points run
    /// counter-clockwise.
    /// </summary>
    public static Vector3D ComputeNormal(Point3D p0, Point3D p1, Point3D p2)
    {
        Vector3D normal = Vector3D.CrossProduct(p1 - p0, p2 - p0);
        normal.Normalize();
        return normal;
    }
}

/// <summary>
/// Point and vector arithmetic of the curve helpers.
/// </summary>
internal static partial class PointMath
{
    public static Vector Subtract(Point a, Point b) => new Vector(a.X - b.X, a.Y - b.Y);

    public static double Dot(Vector a, Vector b) => a.X * b.X + a.Y * b.Y;

    public static double DistanceSquared(Point a, Point b) => (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);

    public static double Distance(Point a, Point b) => Math.Sqrt(DistanceSquared(a, b));

    public static Point Midpoint(Point a, Point b) => new Point((a.X + b.X) * 0.5, (a.Y + b.Y) * 0.5);

    /// <summary>
    /// The point a fraction t of the way from a to b.
    /// </summary>
    public static Point Lerp(Point a, Point b, double t) => new Point(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
}

namespace App
{
    /// <summary>
    /// Half the smaller of a width and a height: the corner radius that makes a rectangle's short
    /// sides round.
    /// </summary>
    public sealed class CircularRadiusConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double width = (double)values[0];
            double height = (double)values[1];
            return Math.Min(width, height) / 2.0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    internal static class FormattedTextFactory
    {
        public static FormattedText CreateFormattedText(string text, FlowDirection flowDirection, Typeface typeface, double fontSize)
        {
            return new FormattedText(text ?? string.Empty, CultureInfo.CurrentCulture, flowDirection, typeface, fontSize, Brushes.Black, 1.0);
        }
    }

    internal static class GeometryExtensions
    {
        /// <summary>
        /// The length of the flattened geometry once stretched into size, in units of the stroke
        /// thickness (the unit of a dash array). An empty geometry, size or stroke gives 0.
        /// </summary>
        public static double GetScaledPathLength(Geometry geometry, Size size, double strokeThickness)
        {
            if (geometry == null || DoubleMath.IsNearZero(strokeThickness))
            {
                return 0.0;
            }
            Rect bounds = geometry.Bounds;
            if (bounds.IsEmpty || DoubleMath.IsNearZero(bounds.Width) && DoubleMath.IsNearZero(bounds.Height))
            {
                return 0.0;
            }
            double length = 0.0;
            foreach (PathFigure figure in geometry.GetFlattenedPathGeometry().Figures)
            {
                Point last = figure.StartPoint;
                Point start = last;
                foreach (PathSegment segment in figure.Segments)
                {
                    PointCollection points = segment is PolyLineSegment polyLine ? polyLine.Points : segment is LineSegment line ? new PointCollection { line.Point } : new PointCollection();
                    foreach (Point point in points)
                    {
                        length += (point - last).Length;
                        last = point;
                    }
                }
                if (figure.IsClosed)
                {
                    length += (start - last).Length;
                }
            }
            double scaleX = DoubleMath.IsNearZero(bounds.Width) ? double.PositiveInfinity : size.Width / bounds.Width;
            double scaleY = DoubleMath.IsNearZero(bounds.Height) ? double.PositiveInfinity : size.Height / bounds.Height;
            return length * Math.Min(scaleX, scaleY) / strokeThickness;
        }
    }

    internal static class VisualHelper
    {
        /// <summary>
        /// Shows the element, or collapses it so it takes no room in the layout.
        /// </summary>
        public static void SetVisible(UIElement element, bool visible)
        {
            element.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// The kind VisibilityConverter2 compares with its parameter; no caller names a value.
    /// </summary>
    public enum RepositoryType
    {
    }

    /// <summary>
    /// The kind HighlightBrushConverter compares with its parameter; no caller names a value.
    /// </summary>
    internal enum ItemKind
    {
    }

    public enum Placement
    {
        LeftTop,
        RightTop,
        LeftBottom,
        RightBottom
    }

    public interface IValidatable
    {
        bool Validate();
    }

    /// <summary>
    /// Attached rules a ValidatedTextBox reads: a regular expression its text must match and
    /// whether it may stay empty.
    /// </summary>
    public static class ValidationRules
    {
        public static readonly DependencyProperty RegexPatternProperty = DependencyProperty.RegisterAttached(
            "RegexPattern", typeof(string), typeof(ValidationRules), new PropertyMetadata(null));

        public static readonly DependencyProperty NecessaryProperty = DependencyProperty.RegisterAttached(
            "Necessary", typeof(bool), typeof(ValidationRules), new PropertyMetadata(false));

        public static void SetRegexPattern(DependencyObject element, string value) => element.SetValue(RegexPatternProperty, value);
        public static string GetRegexPattern(DependencyObject element) => (string)element.GetValue(RegexPatternProperty);

        public static void SetNecessary(DependencyObject element, bool value) => element.SetValue(NecessaryProperty, value);
        public static bool GetNecessary(DependencyObject element) => (bool)element.GetValue(NecessaryProperty);
    }

    /// <summary>
    /// Corner radius for elements without a CornerRadius of their own; templates bind to it.
    /// </summary>
    public static class CornerRadiusHelper
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.RegisterAttached(
            "CornerRadius", typeof(CornerRadius), typeof(CornerRadiusHelper), new FrameworkPropertyMetadata(default(CornerRadius), FrameworkPropertyMetadataOptions.Inherits));

        public static void SetCornerRadius(DependencyObject element, CornerRadius value) => element.SetValue(CornerRadiusProperty, value);
        public static CornerRadius GetCornerRadius(DependencyObject element) => (CornerRadius)element.GetValue(CornerRadiusProperty);
    }

    /// <summary>
    /// Reads ResponsiveSpans from XAML: one number gives every band that span, six numbers
    /// separated by the culture's list separator (or commas) give the bands from Xs to Xxl.
    /// </summary>
    public sealed class SizeExtensionConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || sourceType == typeof(int) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is int span)
            {
                return new ResponsiveSpans(span);
            }
            if (value is string text)
            {
                culture ??= CultureInfo.InvariantCulture;
                string[] parts = text.Split(new[] { DelimitedTokenizer.GetListSeparator(culture), ',' }, StringSplitOptions.RemoveEmptyEntries);
                int[] spans = Array.ConvertAll(parts, part => int.Parse(part.Trim(), culture));
                if (spans.Length == 1)
                {
                    return new ResponsiveSpans(spans[0]);
                }
                if (spans.Length == 6)
                {
                    return new ResponsiveSpans(spans[0], spans[1], spans[2], spans[3], spans[4], spans[5]);
                }
                throw new FormatException(text);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ResponsiveSpans spans)
            {
                return spans.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    /// <summary>
    /// Counts the scopes that use a shared object and runs the release action when the last one
    /// ends.
    /// </summary>
    internal sealed class UsageCounter
    {
        private readonly Action release;

        public UsageCounter(Action release)
        {
            this.release = release;
        }

        public int UseCount { get; set; }

        public void Release()
        {
            release?.Invoke();
        }
    }
}

namespace App.Controls
{
    public enum StatusKind
    {
        Text,
        Dot,
        Processing
    }
}
