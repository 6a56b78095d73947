/*
 * A token range pair of a code module: the generic method or type token and Length generic
 * context entries from Start.
 */
public sealed class SlotRange
{
	public uint Token;
	public int Start;
	public int Length;
}
