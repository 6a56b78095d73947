/*
 * A runtime generic context entry: what kind of data it is and the index of that data. Up to 27.1
 * both are 32-bit; from 27.2 the data is a pointer, and from 29 the kind is pointer-sized too.
 */
public sealed class SlotHandle
{
	[ScaleBounds(Maximum = 27.1f)]
	public int Type;
	[ScaleBounds(Minimum = 29f)]
	public ulong WideType;
	[ScaleBounds(Maximum = 27.1f)]
	public int Data;
	[ScaleBounds(Minimum = 27.2f)]
	public ulong DataPointer;
}
