/*
 * The binary reader under ReflectiveBinaryReader. IL2CPP metadata and the PE images it reads are
 * little-endian, which is what BinaryReader reads, so this adds nothing but the stream constructor.
 */
using System.IO;

public class EndianAwareReader : BinaryReader
{
	public EndianAwareReader(Stream input) : base(input)
	{
	}
}
