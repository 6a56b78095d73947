/// <summary>
/// One table of an OffsetTable2: a base address and, by key index, the offset of each entry from it.
/// </summary>
public sealed class AssemblerError
{
	public readonly ulong BaseAddress;

	public readonly ulong[] Offsets;

	public AssemblerError(ulong baseAddress, ulong[] offsets)
	{
		BaseAddress = baseAddress;
		Offsets = offsets;
	}
}
