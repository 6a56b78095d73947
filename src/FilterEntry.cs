using App;

/// <summary>
/// What a rescan keeps: values of one kind that pass Kind against Value (and MaxValue for a range).
/// IsEnabled drops float and double values that only print in exponent notation.
/// </summary>
public sealed class FilterEntry
{
    public ValueKind ValueKind { get; set; }

    /// <summary>The same kind as ValueKind, under the name the 128-bit compares use.</summary>
    public ValueKind DataType
    {
        get { return ValueKind; }
        set { ValueKind = value; }
    }

    public ComparisonOperator Kind { get; set; }

    /// <summary>The search value, boxed as the type of ValueKind (e.g. an int for Int32).</summary>
    public object Value { get; set; }

    /// <summary>The upper bound of a ValueBetween filter, boxed like Value.</summary>
    public object MaxValue { get; set; }

    public bool IsEnabled { get; set; }
}
