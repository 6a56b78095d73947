using System.Text;
using Xunit;

public class ReadersTests
{
    /// <summary>An IBinaryStream over bytes the test makes (little-endian, as the PDB streams are).</summary>
    private sealed class ByteStream : IBinaryStream
    {
        private readonly BinaryReader reader;
        public ByteStream(byte[] bytes) { reader = new BinaryReader(new MemoryStream(bytes)); }
        public long GetLength() => reader.BaseStream.Length;
        public long GetBaseOffset() => 0;
        public byte ReadByte() => reader.ReadByte();
        public short ReadInt16() => reader.ReadInt16();
        public ushort ReadUInt16() => reader.ReadUInt16();
        public int ReadInt32() => reader.ReadInt32();
        public uint ReadUInt32() => reader.ReadUInt32();
        public long ReadTimestamp() => reader.ReadInt64();
        public ulong ReadUInt64() => reader.ReadUInt64();
        public NativeTextValue GetFirstHandle() => throw new NotSupportedException();
        public NativeTextValue GetSecondHandle() => throw new NotSupportedException();
        public void SeekTo(uint offset) => Position = offset;
        public unsafe void WriteBuffer(byte* buffer, uint length) => throw new NotSupportedException();
        public MemoryBuffer ReadSegment(uint length) => new MemoryBuffer(reader.ReadBytes((int)length));
        public IBinaryStream Duplicate() => throw new NotSupportedException();
        public long Position { get => reader.BaseStream.Position; set => reader.BaseStream.Position = value; }
    }

    [Fact]
    public void InstructionRecordReadsADbiModuleRecordWithItsSectionContribution()
    {
        var w = new BinaryWriter(new MemoryStream());
        w.Write(7u);                                                           // unused
        w.Write((ushort)2); w.Write((ushort)0); w.Write(0x1000); w.Write(0x40); // section contribution
        w.Write(0x60000020u); w.Write((ushort)5); w.Write((ushort)0); w.Write(11u); w.Write(12u);
        w.Write((ushort)0x0301);                                               // flags
        w.Write((ushort)14);                                                   // symbol stream
        w.Write(100u); w.Write(0u); w.Write(200u);                             // byte sizes
        w.Write((ushort)3); w.Write((ushort)0);                                // file count, padding
        w.Write(0u); w.Write(21u); w.Write(22u);
        var record = InstructionRecord.Create(new ByteStream(((MemoryStream)w.BaseStream).ToArray()));

        Assert.Equal(0x1000, record.GetKind().Offset);
        Assert.Equal(5, record.GetKind().ModuleIndex);
        Assert.Equal(12u, record.GetKind().RelocationCrc);
        Assert.Equal(0x0301, record.GetEncoding().Value);
        Assert.Equal(14, record.GetSizeBits());
        Assert.Equal(200u, record.GetOffsetC());
        Assert.Equal(3, record.GetLengthA());
        Assert.Equal(22u, record.GetIndexC());
    }

    [Fact]
    public void NativeTextValueDecodesUtf8OrUtf16AndTestsEmptinessByEncoding()
    {
        var utf16 = new NativeTextValue(new MemoryBuffer(Encoding.Unicode.GetBytes("Main")), NativeTextValue.HexValueFlags.Unicode);
        var utf8 = new NativeTextValue(new MemoryBuffer(Encoding.UTF8.GetBytes("Ünï")), NativeTextValue.HexValueFlags.None);
        Assert.Equal("Main", utf16.GetText());
        Assert.Equal("Ünï", utf8.ToString());
        Assert.True(new NativeTextValue(new MemoryBuffer(new byte[] { 0, 0 }), NativeTextValue.HexValueFlags.Unicode).IsEmpty());
        Assert.False(new NativeTextValue(new MemoryBuffer(new byte[] { 0, 1 }), NativeTextValue.HexValueFlags.Unicode).IsEmpty());
        Assert.True(new NativeTextValue(new MemoryBuffer(new byte[] { 0, 1 }), NativeTextValue.HexValueFlags.None).IsEmpty());
    }

    [Fact]
    public void LazyCacheBuildsEachKeyOnceAndClearingDisposesTheValues()
    {
        int built = 0;
        var cache = new LazyCache<int, MemoryStream>(key => { built++; return new MemoryStream(new byte[key]); });
        var first = cache[3];
        Assert.Same(first, cache[3]);
        Assert.Equal(1, built);
        cache.ClearCache();
        Assert.Throws<ObjectDisposedException>(() => first.ReadByte());
        Assert.NotSame(first, cache[3]);
    }

    [Fact]
    public void PackedWordSplitsLowByteHighSevenBitsAndTopBit()
    {
        var word = PackedWord.Read(new ByteStream(new byte[] { 0xA2, 0x81 }));
        Assert.Equal(0xA2, word.GetLowByte());
        Assert.Equal(0x01, word.GetHighByte());
        Assert.True(word.HasHighBit());
    }

    [Fact]
    public void OverBlendWeighsChannelsByAlphaAndHsvBuildsTheSectorColour()
    {
        var blended = new ArgbColor(0, 0, 0, 0).OverBlend(new ArgbColor(128, 255, 0, 0));
        Assert.Equal(128, blended.GetAlpha());
        Assert.Equal(255, blended.GetRed());
        Assert.Equal(0, blended.GetGreen());
        var half = new ArgbColor(128, 0, 0, 0).OverBlend(new ArgbColor(128, 255, 0, 0));
        Assert.Equal(192, half.GetAlpha());
        Assert.Equal(170, half.GetRed());
        var green = ColorExtensions.FromHsv(90, 1, 1, 255);
        Assert.Equal((128, 255, 0), (green.GetRed(), green.GetGreen(), green.GetBlue()));
        Assert.Equal(329.9f, new ArgbColor(255, 255, 0, 128).GetHue(), 1);
    }
}
