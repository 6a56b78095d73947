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

public class SessionStateTests
{
    [Fact]
    public void IsFileLockedWhileAnotherStreamHoldsTheFileAlone()
    {
        string path = Path.GetTempFileName();
        try
        {
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                Assert.True(SessionState.IsFileLocked(path));
            Assert.False(SessionState.IsFileLocked(path));
        }
        finally
        {
            File.Delete(path);
        }
    }
}

public class ItemCollection4Tests
{
    [Fact]
    public void BulkChangesRaiseOneResetAndReplaceTheItems()
    {
        var list = new ItemCollection4<int> { 9 };
        int resets = 0;
        list.CollectionChanged += (_, e) => resets += e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset ? 1 : 100;
        list.AddRange(new[] { 1, 2 });
        list.__na5df200a800cdd1d0008a925(new List<int> { 3, 4 });
        Assert.Equal(2, resets);
        Assert.Equal(new[] { 3, 4 }, list);
    }
}
