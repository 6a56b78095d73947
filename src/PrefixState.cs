/// <summary>
/// Byte-sized prefix fields returned by a code writer; each Has method treats any nonzero byte as
/// set, not just 1.
/// </summary>
public struct PrefixState
{
    public byte mode;
    public byte hasRepeat;
    public byte segment;
    public byte hasLock;
    public byte size;
    public byte hasMask;
    private byte reserved0;
    private byte reserved1;

    public readonly bool HasRepeat()
    {
        return hasRepeat != 0;
    }

    public readonly bool HasLock()
    {
        return hasLock != 0;
    }

    public readonly bool HasMask()
    {
        return hasMask != 0;
    }
}
