namespace App
{
    /// <summary>
    /// One GDI+ image property copied out of native memory: its tag id, its GDI+ value type and
    /// its raw value bytes (for the frame-delay tag, one 32-bit delay per frame in hundredths of
    /// a second).
    /// </summary>
    internal sealed class BufferRecord
    {
        public BufferRecord(int id, short type, byte[] value)
        {
            Id = id;
            Type = type;
            Value = value;
        }

        public int Id { get; }

        public short Type { get; }

        public byte[] Value { get; }
    }
}
