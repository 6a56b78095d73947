/// <summary>
/// A pair of unsigned 32-bit values read back to back, start then end. The setters are private, so
/// outside code fills a pair only through Read, and nothing compares start with end.
/// </summary>
public struct OffsetPair
{
    private uint start;

    private uint end;

    public readonly uint GetStart() => this.start;

    private void SetStart(uint value) => this.start = value;

    public readonly uint GetEnd() => this.end;

    private void SetEnd(uint value) => this.end = value;

    /// <summary>
    /// Reads an <see cref="OffsetPair"/> from a stream.
    /// </summary>
    public static OffsetPair Read(IBinaryStream stream)
    {
        OffsetPair pair = default;

        pair.SetStart(stream.ReadUInt32());
        pair.SetEnd(stream.ReadUInt32());

        return pair;
    }
}
