using Xunit;

public class Il2CppTests
{
    [Fact]
    public void CompressedIntegersDecodeByTheirLeadingBits()
    {
        var reader = new ReflectiveBinaryReader(new MemoryStream(new byte[] { 0x81, 0x2C, 0xC0, 0x01, 0x00, 0x00, 0x05 }));
        Assert.Equal(300u, reader.ReadVarUInt(0, out int length));
        Assert.Equal(2, length);
        Assert.Equal(65536u, reader.ReadVarUInt(2, out length));
        Assert.Equal(4, length);
        Assert.Equal(-3, reader.ReadVarInt(6, out _));
    }

    [Fact]
    public void MetadataRowsSkipFieldsOutsideTheCurrentVersion()
    {
        var bytes = new byte[64];
        for (int i = 0; i < 16; i++)
            BitConverter.GetBytes(i + 1).CopyTo(bytes, i * 4);
        var reader = new ReflectiveBinaryReader(new MemoryStream(bytes));
        float saved = SymbolLoader.Threshold;
        try
        {
            // Version 24 image rows have no custom attribute range (Scale, Span): the next row
            // starts right after Mask.
            SymbolLoader.Threshold = 24f;
            PageWindow[] rows = reader.ReadObjectsAt<PageWindow>(0, 2);
            Assert.Equal(8u, rows[0].Mask);
            Assert.Equal(0, rows[0].Scale);
            Assert.Equal(9, rows[1].NameIndex);
            SymbolLoader.Threshold = 24.1f;
            PageWindow row = reader.ReadObjectAt<PageWindow>(0);
            Assert.Equal(9, row.Scale);
            Assert.Equal(10u, row.Span);
        }
        finally
        {
            SymbolLoader.Threshold = saved;
        }
    }

    [Fact]
    public void EngineReleasesCompareFromYearToPatch()
    {
        Assert.True(ReleaseVersion.Parse("2020.2.4").IsAfter(2020, 2, 4));
        Assert.False(ReleaseVersion.Parse("2020.2.3").IsAfter(2020, 2, 4));
        Assert.False(ReleaseVersion.Parse("2019.4.40").IsAfter(2020));
        Assert.True(ReleaseVersion.Parse("2021.1.0f1").IsAfter(2020, 2, 4));
    }
}
