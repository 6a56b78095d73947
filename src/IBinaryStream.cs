/// <summary>
/// Contract for a seekable binary reader with fixed-width integer reads, segment extraction, raw
/// pointer buffer transfer, a settable position, and Duplicate returning another stream.
/// </summary>
public interface IBinaryStream
{
    long GetLength();
    long GetBaseOffset();
    byte ReadByte();
    short ReadInt16();
    ushort ReadUInt16();
    int ReadInt32();
    uint ReadUInt32();
    long ReadTimestamp();
    ulong ReadUInt64();
    NativeTextValue GetFirstHandle();
    NativeTextValue GetSecondHandle();
    void SeekTo(uint offset);
    unsafe void WriteBuffer(byte* buffer, uint length);
    MemoryBuffer ReadSegment(uint length);
    IBinaryStream Duplicate();
    long Position { get; set; }
}
