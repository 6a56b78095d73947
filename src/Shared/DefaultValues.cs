/*
 * Boxed default values for dependency properties and SetValue calls, made once so WPF need not box
 * a new object each time (also called NullableBoxes in parts of the program). Each default has the
 * exact type of the property it serves: bool, int or double.
 */
public static class DefaultValues
{
    public static readonly object BoxedTrue = true;

    public static readonly object BoxedFalse = false;

    /// <summary>An int zero.</summary>
    public static readonly object BoxedZero = 0;

    /// <summary>A nullable bool's default: no value.</summary>
    public static readonly object DefaultValue = null;

    public static readonly object TrueBox = BoxedTrue;

    public static readonly object FalseBox = BoxedFalse;

    public static readonly object True = BoxedTrue;

    public static readonly object False = BoxedFalse;

    public static readonly object DefaultBox = BoxedTrue;

    public static readonly object ConsistentWidthDefault = BoxedFalse;

    public static readonly object AutoWidthDefault = BoxedFalse;

    public static readonly object BoolDefault = BoxedFalse;

    public static readonly object IsEnabledDefault = BoxedTrue;

    public static readonly object IsPlaying = BoxedTrue;

    /// <summary>An int one: the least group count a panel accepts.</summary>
    public static readonly object IntDefault = 1;

    public static readonly object DoubleValue = 0.0;

    public static readonly object DoubleDefault = 0.0;

    public static readonly object PathLength = 0.0;

    public static readonly object StrokeThickness = 1.0;

    /// <summary>An int 99: the largest count a badge shows before it writes 99+.</summary>
    public static readonly object MaximumDefaultBox = 99;

    public static object Box(bool value) => value ? BoxedTrue : BoxedFalse;
}
