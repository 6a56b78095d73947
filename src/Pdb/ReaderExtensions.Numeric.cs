using System;

public static partial class ReaderExtensions
{
  /// <summary>
  /// A CodeView numeric leaf (see ReadVariant) as an unsigned number.
  /// </summary>
  public static ulong ReadNumeric(this IBinaryStream stream)
  {
    return Convert.ToUInt64(stream.ReadVariant());
  }
}
