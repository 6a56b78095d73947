/// <summary>
/// One hit of a memory scan: where it was found, the value read there and the kind it was read as.
/// A pattern scan also keeps the matched bytes and their count.
/// </summary>
public sealed class Match2
{
    public long Address { get; set; }

    public object Value { get; set; }

    public ValueKind ValueKind { get; set; }

    /// <summary>The same kind as ValueKind, under the name the scalar compares use.</summary>
    public ValueKind Type
    {
        get { return ValueKind; }
        set { ValueKind = value; }
    }

    /// <summary>The same kind as ValueKind, under the name the pattern scan uses.</summary>
    public ValueKind ValueType
    {
        get { return ValueKind; }
        set { ValueKind = value; }
    }

    /// <summary>0 for a hit that has not been looked at again since it was found.</summary>
    public int State { get; set; }

    public byte[] Bytes { get; set; }

    public byte Length { get; set; }
}
