/// <summary>
/// Two 16-bit values read from a stream in order, low first, then high; the setters are private, so
/// only Read fills them.
/// </summary>
public partial struct WordPair
{
    private ushort mLow;
    private ushort mHigh;

    public readonly ushort GetLow() => mLow;

    private void SetLow(ushort value) => mLow = value;

    public readonly ushort GetHigh() => mHigh;

    private void SetHigh(ushort value) => mHigh = value;

    public static WordPair Read(IBinaryStream stream)
    {
        WordPair pair = default;
        pair.SetLow(stream.ReadUInt16());
        pair.SetHigh(stream.ReadUInt16());
        return pair;
    }
}
