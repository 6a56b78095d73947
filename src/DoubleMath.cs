/*
 * Tolerance-based helpers for doubles: the equality and ordering checks treat any difference under
 * 1E-06 as equal. The class also interpolates, clamps, checks for finite values and divides with a
 * fallback when the divisor is near zero. IsApproxEqual builds on IsNearZero, and the strict
 * comparisons and SafeDivide build on those two.
 */
using System;

internal static class DoubleMath {
    /// <summary>
    /// Exact equality is checked first so that two equal infinities still count as equal, because
    /// their difference is NaN and would fail IsNearZero.
    /// </summary>
    public static bool IsApproxEqual(double value1, double value2) {
        if (value1 == value2)
            return true;

        return IsNearZero(value1 - value2);
    }


    /// <summary>
    /// Amount 0 gives from and amount 1 gives to; for example, Lerp(10, 20, 0.25) = 7.5 + 5 = 12.5,
    /// and amounts outside 0 to 1 extrapolate.
    /// </summary>
    public static double Lerp(double from, double to, double amount) {
        return (from * (1d - amount)) + to * amount;
    }


    public static bool IsNearZero(double value) {
        return Math.Abs(value) < 1E-06;
    }


    public static bool IsEpsilonZero(double value) {
        return Math.Abs(value) < 2.220446049250313E-15;
    }


    public static bool IsFinite(double value) {
        if (double.IsInfinity(value))
            return false;

        return !double.IsNaN(value);
    }


    public static double ScaleByPowerOfTwo(double value, int exponent) {
        return value * Math.Pow(2, exponent);
    }


    /// <summary>
    /// Strictly greater only beyond the tolerance: IsGreaterThan(1.0000005, 1) is false because the
    /// gap is under 1E-06.
    /// </summary>
    public static bool IsGreaterThan(double value1, double value2) {
        if (value1 > value2)
            return !IsApproxEqual(value1, value2);

        return false;
    }


    public static bool IsLessOrEqual(double value1, double value2) {
        if (value1 <= value2)
            return true;

        return IsApproxEqual(value1, value2);
    }


    public static double Hypotenuse(double x, double y) {
        return Math.Sqrt((x * x) + (y * y));
    }


    public static bool IsLessThan(double value1, double value2) {
        if (value1 < value2)
            return !IsApproxEqual(value1, value2);

        return false;
    }


    public static bool IsGreaterOrEqual(double value1, double value2) {
        if (value1 >= value2)
            return true;

        return IsApproxEqual(value1, value2);
    }


    /// <summary>
    /// Either bound may be null to leave that side open; min is tested first, so with min 5 and max
    /// 3 the value 1 yields 5.
    /// </summary>
    public static double ClampToRange(double value, double? min, double? max) {
        if (min.HasValue && (value < min.Value))
            return min.Value;
    
        if (max.HasValue && (value > max.Value))
            return max.Value;
    
        return value;
    }


    /// <summary>
    /// The same 1E-06 tolerance decides "near zero", so SafeDivide(1, 1E-07, 0) returns the
    /// fallback 0 instead of 1E07.
    /// </summary>
    public static double SafeDivide(double numerator, double denominator, double fallback) {
        if (!IsNearZero(denominator))
            return numerator / denominator;

        return fallback;
    }
}
