/// <summary>
/// Where an encoded instruction keeps its displacement: the byte offset and the size in bytes,
/// both 0 when it has none.
/// </summary>
public readonly struct InstructionOffsets
{
	public readonly byte DisplacementOffset;

	public readonly byte DisplacementSize;

	public InstructionOffsets(byte displacementOffset, byte displacementSize)
	{
		DisplacementOffset = displacementOffset;
		DisplacementSize = displacementSize;
	}

	public bool HasDisplacement()
	{
		return DisplacementSize != 0;
	}
}
