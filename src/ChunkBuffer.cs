/// <summary>
/// Describes a data chunk by offset, length and source, computing End as Offset plus Length and
/// allocating a Length-byte buffer.
/// </summary>
internal sealed class ChunkBuffer
{
	public long Offset;

	public long End;

	public uint Length;

	public byte[] Buffer;

	public ValueKind Source;

	public ChunkBuffer(long offset, uint length, ValueKind source)
	{
		Offset = offset;
		Length = length;
		End = offset + length;
		Source = source;
		Buffer = new byte[length];
	}
}
