/*
 * One section header of a PE image: its name, where it lies in memory relative to the image base,
 * and where its raw bytes lie in the file.
 */
public sealed class Segment
{
	public string Name;

	public uint VirtualSize;

	public uint VirtualAddress;

	public uint RawDataSize;

	public uint RawDataPointer;

	public uint Characteristics;

	public override string ToString()
	{
		return Name;
	}
}
