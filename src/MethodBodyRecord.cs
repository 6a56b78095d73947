/*
 * A custom attribute type range (versions up to 27.1): the owning token and Count attribute types
 * from Start in the attribute type table.
 */
public sealed class MethodBodyRecord
{
	[ScaleBounds(Minimum = 24.1f)]
	public uint Token;
	public int Start;
	public int Count;
}
