/*
 * A metadata usage list (versions up to 24.5): ChildCount usage pairs starting at ChildOffset.
 */
public sealed class FieldRange
{
	public uint ChildOffset;
	public uint ChildCount;
}
