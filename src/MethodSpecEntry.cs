/*
 * A method spec of the binary: a method definition with the generic instances of its class and
 * of the method itself (-1 where there is none).
 */
public sealed class MethodSpecEntry
{
	public int MethodDefinitionIndex;
	public int ClassIndexIndex;
	public int MethodIndexIndex;
}
