/*
 * Builds eased WPF animations and path shapes that morph between two states. Both animation
 * factories use PowerEase in EaseInOut mode, so motion speeds up and then slows down over a
 * duration given in milliseconds. BuildPathGeometry threads numbers between pieces of command text
 * and parses the result as path markup. The interpolation methods blend two number arrays by a
 * factor, and one of them feeds the blend straight into BuildPathGeometry.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;

/// <summary>
/// Utility class.
/// </summary>
public sealed class AnimationHelper
{
    /// <summary>
    /// Creates a new thickness animation.
    /// </summary>
    public static ThicknessAnimation CreateThicknessAnimation(Thickness target, double miliseconds)
    {
        // Only a target value is set, so the animation starts from the property's current value.
        ThicknessAnimation thickness = new(target, TimeSpan.FromMilliseconds(miliseconds))
        {
            EasingFunction = new PowerEase()
            {
                EasingMode = EasingMode.EaseInOut
            }
        };

        return thickness;
    }

    /// <summary>
    /// Creates a new double animation.
    /// </summary>
    public static DoubleAnimation CreateDoubleAnimation(double target, double miliseconds)
    {
        DoubleAnimation doubleAnimation = new(target, TimeSpan.FromMilliseconds(miliseconds))
        {
            EasingFunction = new PowerEase()
            {
                EasingMode = EasingMode.EaseInOut
            }
        };

        return doubleAnimation;
    }


    internal static Geometry BuildPathGeometry(string[] operations, double[] arguments)
    {
        // operations needs one more entry than arguments: ["M", ",", " L", ",", "Z"] with [0, 0,
        // 10, 5] builds "M0,0 L10,5Z".
        StringBuilder expression = new(operations[0]);

        for (int i = 0; i < arguments.Length; i++)
        {
            string operation = operations[i + 1];
            double argument = arguments[i];

            // A NaN drops both its number and the text that follows it.
            if (double.IsNaN(argument))
            {
                continue;
            }

            expression.Append(argument).Append(operation);
        }

        return Geometry.Parse(expression.ToString());
    }

    internal static Geometry InterpolatePathGeometry(double[] polar, double[] cartesian, double timeFactor, string[] operations)
    {
        double[] interpolated = new double[cartesian.Length];

        for (int i = 0; i < cartesian.Length; i++)
        {
            double polarValue = polar[i];
            // This is a linear blend, where factor 0 gives polar and 1 gives cartesian: 10 toward
            // 20 at 0.25 gives 12.5. The length comes from cartesian, so polar must be at least as
            // long.
            interpolated[i] = polarValue + (cartesian[i] - polarValue) * timeFactor;
        }

        return BuildPathGeometry(operations, interpolated);
    }

    internal static double[] InterpolateValues(double[] polar, double[] cartesian, double timeFactor)
    {
        double[] interpolated = new double[cartesian.Length];

        for (int i = 0; i < cartesian.Length; i++)
        {
            double polarValue = polar[i];
            interpolated[i] = polarValue + (cartesian[i] - polarValue) * timeFactor;
        }

        return interpolated;
    }

    /// <summary>
    /// Reads every number of a path markup string in order: "M0,0 L10,-5.5Z" gives [0, 0, 10, -5.5].
    /// </summary>
    internal static void ExtractNumbers(string text, out double[] numbers)
    {
        var matches = System.Text.RegularExpressions.Regex.Matches(text, @"[+-]?(?:\d+\.?\d*|\.\d+)(?:[eE][+-]?\d+)?");
        numbers = new double[matches.Count];
        for (int i = 0; i < matches.Count; i++)
        {
            numbers[i] = double.Parse(matches[i].Value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
