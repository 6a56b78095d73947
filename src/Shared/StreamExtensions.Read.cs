/*
 * The little-endian number reads that StreamExtensions.ReadString and the metadata readers use.
 * A stream that ends early throws EndOfStreamException.
 */
using System;
using System.Buffers.Binary;
using System.IO;

internal static partial class StreamExtensions
{
    internal static int ReadInt32(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[4];
        stream.ReadExactly(buffer);
        return BinaryPrimitives.ReadInt32LittleEndian(buffer);
    }

    internal static uint ReadUInt32(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[4];
        stream.ReadExactly(buffer);
        return BinaryPrimitives.ReadUInt32LittleEndian(buffer);
    }

    /// <summary>One UTF-16 code unit, as the length-prefixed strings store them.</summary>
    internal static char ReadChar(Stream stream)
    {
        Span<byte> buffer = stackalloc byte[2];
        stream.ReadExactly(buffer);
        return (char)BinaryPrimitives.ReadUInt16LittleEndian(buffer);
    }
}

/// <summary>The error a malformed stream raises; its cause carries the detail.</summary>
internal sealed class Error2 : Exception
{
    public Error2(string message, Exception cause) : base(message ?? cause?.Message, cause)
    {
    }
}

internal sealed class Cause : Exception
{
    public Cause(string message) : base(message)
    {
    }
}
