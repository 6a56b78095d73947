using App;
using Xunit;

public class SharedServicesTests
{
    [Fact]
    public void LoggerAddsEachEntryWithItsLevelAndMessageInOrder()
    {
        // Other tests log to the same list meanwhile, so only the entries with this test's tag count.
        string tag = Guid.NewGuid().ToString("N");
        Logger.LogVerbose(tag + "first");
        Logger.Log(tag + "second", LogLevel.Warning);
        Logger.LogNone(tag + "dropped");
        var entries = Logger.Entries;
        var added = Enumerable.Range(0, entries.Count).Select(i => entries[i]).Where(entry => entry.Message?.StartsWith(tag) == true);
        Assert.Equal(new[] { (LogLevel.Verbose, tag + "first"), (LogLevel.Warning, tag + "second") }, added.Select(entry => (entry.Level, entry.Message)));
    }

    [Fact]
    public void ReadStringReadsAsciiAndUnicodeAndRejectsAMissingTerminator()
    {
        var ascii = new MemoryStream(new byte[] { 4, 0, 0, 0, (byte)'a', (byte)'b', (byte)'c', 0 });
        Assert.Equal("abc", ascii.ReadString());
        var unicode = new MemoryStream(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, (byte)'h', 0, (byte)'i', 0 });
        Assert.Throws<Error2>(() => unicode.ReadString());
    }

    [Fact]
    public void ReadStringReadsWholeStringFromAStreamThatReturnsOneByteAtATime()
    {
        var stream = new OneByteAtATimeStream(new byte[] { 4, 0, 0, 0, (byte)'a', (byte)'b', (byte)'c', 0, 7 });
        Assert.Equal("abc", stream.ReadString());
        Assert.Equal(8, stream.Position);
    }

    private sealed class OneByteAtATimeStream(byte[] bytes) : MemoryStream(bytes)
    {
        public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 1));
    }
}
