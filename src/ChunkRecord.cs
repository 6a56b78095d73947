/*
 * Builds one chunk entry from a binary stream, reading a 32-bit offset, a 32-bit length, 16-bit
 * flags and a text address in that order. The layout index, position and owner opcode are passed
 * in by the caller rather than read from the stream.
 */
using System.Globalization;

public sealed class ChunkRecord : SequenceNode
{
  public static readonly OpCode[] Signature = new OpCode[]{OpCode.Chunk};

  private uint offset;

  private uint length;

  private ushort flags;

  public NativeTextValue Address;
  public uint GetOffset()
  {
    return offset;
  }

  private void SetOffset(uint value)
  {
    offset = value;
  }

  public uint GetLength()
  {
    return length;
  }

  private void SetLength(uint value)
  {
    length = value;
  }

  public ushort GetFlags()
  {
    return flags;
  }

  private void SetFlags(ushort value)
  {
    flags = value;
  }

  /// <summary>
  /// The address text is parsed as hexadecimal, so "1A" gives 26. Text that is not hex, or that
  /// does not fit in an int, makes int.Parse throw.
  /// </summary>
  public int ParseAddress()
  {
    return int.Parse(Address.GetText(), NumberStyles.HexNumber);
  }

  public static ChunkRecord FromRecord(IBinaryStream stream, ResourceIndex index, int position, OpCode owner)
  {
    ChunkRecord record = new ChunkRecord();
    record.SetLayoutInfo(index);
    record.SetIndex(position);
    record.SetOwner(owner);
    record.SetOffset(stream.ReadUInt32());
    record.SetLength(stream.ReadUInt32());
    record.SetFlags(stream.ReadUInt16());
    record.Address = stream.ReadNativeText();
    return record;
  }
}
