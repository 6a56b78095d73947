/*
 * Extension readers for IBinaryStream that build typed values from the stream's primitive reads.
 */
using System;

public static partial class ReaderExtensions
{
  public static object ReadVariant(this IBinaryStream stream)
  {
    // A leading 16-bit value below 32768 is itself the result, returned as a ushort. Values from
    // 32768 up name a kind whose payload follows, and a kind not listed below throws
    // NotImplementedException.
    ushort num = stream.ReadUInt16();
    if (num >= 32768U)
    {
      RecordKind2 kind = (RecordKind2)num;
      switch (kind)
      {
        case RecordKind2.SByte:
          return (sbyte)stream.ReadByte();
        case RecordKind2.Int16:
          return stream.ReadInt16();
        case RecordKind2.UInt16:
          return stream.ReadUInt16();
        case RecordKind2.Int32:
          return stream.ReadInt32();
        case RecordKind2.UInt32:
          return stream.ReadUInt32();
        case RecordKind2.Timestamp:
          return stream.ReadTimestamp();
        case RecordKind2.UInt64:
          return stream.ReadUInt64();
        case RecordKind2.Single:
          return stream.ReadSingle();
        case RecordKind2.Double:
          return stream.ReadDouble();
        case RecordKind2.HexText:
          return stream.ReadHexValue();
        case RecordKind2.Decimal:
          return stream.ReadDecimal();
        case RecordKind2.DateTime:
          return new DateTime(stream.ReadTimestamp());
      }
      throw new NotImplementedException();
    }
    return num;
  }

  public static Guid ReadGuid(this IBinaryStream stream)
  {
    // Reads the fields in Guid constructor order: one Int32, two Int16 values, then eight single
    // bytes.
    return new Guid(
      stream.ReadInt32(),
      stream.ReadInt16(),
      stream.ReadInt16(),
      stream.ReadByte(),
      stream.ReadByte(),
      stream.ReadByte(),
      stream.ReadByte(),
      stream.ReadByte(),
      stream.ReadByte(),
      stream.ReadByte(),
      stream.ReadByte());
  }

  public static byte[] ReadAllBytes(this IBinaryStream stream)
  {
    // Rewinds to the start first, so the result covers the whole stream wherever the position was.
    // The length is cast to int.
    stream.Position = 0L;
    return ReadBytes(stream, (int)stream.GetLength());
  }

  public static void AlignTo(this IBinaryStream stream, long alignment)
  {
    // For example, position 13 with alignment 8 leaves a remainder of 5, so SeekTo is given 3 to
    // reach 16. A position that is already aligned is left alone, and an alignment of zero throws
    // DivideByZeroException.
    long num = stream.Position % alignment;
    if (num != 0L)
    {
      stream.SeekTo((uint)(alignment - num));
    }
  }

  public static float ReadSingle(this IBinaryStream stream)
  {
    uint value = stream.ReadUInt32();
    // Reinterprets the raw bits as a float rather than converting the integer's numeric value.
    return BitConverter.UInt32BitsToSingle(value);
  }

  public static double ReadDouble(this IBinaryStream stream)
  {
    ulong value = stream.ReadUInt64();
    return BitConverter.UInt64BitsToDouble(value);
  }

  public static NativeTextValue ReadHexValue(this IBinaryStream stream)
  {
    ushort len = stream.ReadUInt16();
    return new NativeTextValue(stream.ReadSegment(len), NativeTextValue.HexValueFlags.None);
  }

  public static decimal ReadDecimal(this IBinaryStream stream)
  {
    int flags = stream.ReadInt32();
    int high = stream.ReadInt32();
    int low = stream.ReadInt32();
    int mid = stream.ReadInt32();
    // The fields arrive as flags, high, low, mid. Following the System.Decimal layout, the sign is
    // bit 31 of flags, which is why flags < 0 is tested, and the scale sits in bits 16 to 23. A
    // scale above 28 makes the constructor throw.
    return new decimal(low, mid, high, flags < 0, (byte)((flags & 16711680) >> 16));
  }
}
