/*
 * One sequence point of a method's portable-PDB debug information and the source it belongs to.
 */
using System.Reflection.Metadata;

public sealed class SourceLocation : SequenceEntry
{
	private readonly MethodDebugSource source;
	private readonly SequencePoint point;

	internal SourceLocation(MethodDebugSource source, SequencePoint point)
	{
		this.source = source;
		this.point = point;
	}
}
