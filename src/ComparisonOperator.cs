namespace App
{
    /// <summary>
    /// How a rescan compares a value read now with the search value, the bounds or the value the
    /// previous scan read at the same address.
    /// </summary>
    public enum ComparisonOperator
    {
        ExactValue,
        BiggerThan,
        SmallerThan,
        ValueBetween,
        Changed,
        Unchanged,
        Increased,
        Decreased,
        IncreasedBy,
        DecreasedBy,
        NotEqual,
        Realistic,
        RealisticChanged,
        Custom,
    }
}
