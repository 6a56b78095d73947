/// <summary>
/// Two 16-bit numbers read from a stream, major first and then minor; the setters are private, so
/// from outside only ReadFrom fills them. GetPreviousMajor subtracts 2, so a major of 5 gives 3.
/// </summary>
public struct VersionPair
{
    private ushort major;
    private ushort minor;

    public readonly ushort GetMajor() => major;
    void SetMajor(ushort value) => major = value;

    public readonly ushort GetMinor() => minor;
    void SetMinor(ushort value) => minor = value;

    public ushort GetPreviousMajor() => (ushort)(GetMajor() - 2);

    public static VersionPair ReadFrom(IBinaryStream stream)
    {
        VersionPair pair;
        pair = new VersionPair();
        pair.SetMajor(stream.ReadUInt16());
        pair.SetMinor(stream.ReadUInt16());

        return pair;
    }
}
