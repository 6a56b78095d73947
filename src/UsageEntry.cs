/*
 * A row of the binary's generic method table: the method spec it instantiates, the index of its
 * code in the generic method pointers, its invoker and, where present, its adjustor thunk.
 */
public sealed class UsageEntry
{
	public int GenericMethodIndex;
	public int MethodIndex;
	public int InvokerIndex;
	[ScaleBounds(Minimum = 24.5f, Maximum = 24.5f)]
	[ScaleBounds(Minimum = 27.1f)]
	public int AdjustorThunk;
}
