/*
 * Zero-terminated names and raw byte runs read from an IBinaryStream.
 */
public static partial class ReaderExtensions
{
  /// <summary>
  /// A zero-terminated single-byte (UTF-8) name, as CodeView records store their names.
  /// </summary>
  public static NativeTextValue ReadNativeText(this IBinaryStream stream)
  {
    return stream.GetFirstHandle();
  }

  public static unsafe byte[] ReadBytes(this IBinaryStream stream, int count)
  {
    byte[] bytes = new byte[count];
    fixed (byte* pointer = bytes)
    {
      stream.WriteBuffer(pointer, (uint)count);
    }
    return bytes;
  }

  /// <summary>
  /// A stream over the next count bytes; the given stream moves past them.
  /// </summary>
  public static IBinaryStream Slice(this IBinaryStream stream, long count)
  {
    if (stream is ByteArrayStream bytes)
    {
      return bytes.Slice(count);
    }
    return new ByteArrayStream(ReadBytes(stream, (int)count));
  }
}
