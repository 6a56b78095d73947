/// <summary>
/// Refers to a target either through a decoded instruction or through a raw address. GetHandle
/// returns the instruction's baseAddress when an instruction is held, and the stored address
/// otherwise.
/// </summary>
internal readonly struct TaggedReference
{
    private readonly DecodedInstruction instruction;
    private readonly ulong address;

    public TaggedReference(DecodedInstruction addr)
    {
        instruction = addr;
        address = 0ul;
    }

    public TaggedReference(ulong target)
    {
        instruction = null;
        address = target;
    }

    public bool IsOwnedBy(StubTable mab)
    {
        return instruction?.Writer == mab;
    }

    public ulong GetHandle()
    {
        return instruction?.baseAddress ?? address;
    }
}
