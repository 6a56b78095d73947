/*
 * One generic instance of a method and the address of its code (0 when it has none).
 */
public sealed class GenericMethodEntry
{
	public readonly MemberReference2 Reference;

	public ulong Address;

	public GenericMethodEntry(MemberReference2 reference)
	{
		Reference = reference;
	}

	public MethodDefinition2 Method => Reference.Method;

	public override string ToString()
	{
		return Reference + " @ 0x" + Address.ToString("X");
	}
}
