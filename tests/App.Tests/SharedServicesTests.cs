using App;
using Xunit;

public class SharedServicesTests
{
    [Fact]
    public void LoggerAddsEachEntryWithItsLevelAndMessageInOrder()
    {
        int before = Logger.Entries.Count;
        Logger.LogVerbose("first");
        Logger.Log("second", LogLevel.Warning);
        Logger.LogNone("dropped");
        Assert.Equal(before + 2, Logger.Entries.Count);
        Assert.Equal(LogLevel.Verbose, Logger.Entries[before].Level);
        Assert.Equal("first", Logger.Entries[before].Message);
        Assert.Equal(LogLevel.Warning, Logger.Entries[before + 1].Level);
        Assert.Equal("second", Logger.Entries[before + 1].Message);
    }

    [Fact]
    public void ReadStringReadsAsciiAndUnicodeAndRejectsAMissingTerminator()
    {
        var ascii = new MemoryStream(new byte[] { 4, 0, 0, 0, (byte)'a', (byte)'b', (byte)'c', 0 });
        Assert.Equal("abc", ascii.ReadString());
        var unicode = new MemoryStream(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, (byte)'h', 0, (byte)'i', 0 });
        Assert.Throws<Error2>(() => unicode.ReadString());
    }
}
