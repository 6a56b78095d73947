public static partial class ReaderExtensions
{
  /// <summary>
  /// Bytes left between the position and the end of the stream.
  /// </summary>
  public static long GetRemaining(this IBinaryStream stream)
  {
    return stream.GetLength() - stream.Position;
  }
}
