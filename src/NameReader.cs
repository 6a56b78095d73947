/*
 * Reads one name from a stream: a length-prefixed string as StreamExtensions.ReadString reads it,
 * one-byte ASCII for a positive length and two-byte characters for a negative one.
 */
using System.IO;

internal sealed class NameReader
{
	private readonly string name;

	internal NameReader(Stream stream)
	{
		name = stream.ReadString();
	}

	public override string ToString()
	{
		return name;
	}
}
