using Xunit;

public class DebuggerTests
{
    [Fact]
    public void IntegerFormatterGroupsDigitsAndPutsTheSignBeforeThePrefix()
    {
        var formatter = new IntegerFormatter(true);
        var settings = new ProfileSettings(null, null);
        var hex = new ChunkHeader(DisplayMode.Hexadecimal, "0x", null, 4, "_", true, false, false, false);
        Assert.Equal("-0x1A", formatter.FormatSigned(settings, in hex, -26));
        Assert.Equal("0x1_2345", formatter.FormatUnsigned(settings, in hex, 0x12345u));
        var dec = new ChunkHeader(DisplayMode.Decimal, null, null, 3, ",", false, false, false, false);
        Assert.Equal("18,446,744,073,709,551,615", formatter.FormatUnsigned(settings, in dec, ulong.MaxValue));
        var bin = new ChunkHeader(DisplayMode.Binary, null, null, 0, null, false, false, true, false);
        Assert.Equal("00000101", formatter.FormatUnsigned(settings, in bin, (byte)5));
    }

    [Fact]
    public void ReadmemTakesAnAddressAndAHexOrDecimalSizeAndRejectsAWrongCount()
    {
        var readmem = new MemoryReadNode();
        object[] values = readmem.TryParseArguments(0, new[] { "game.exe+10", " 1C" }, out string error);
        Assert.Equal(new object[] { "game.exe+10", 0x1CL }, values);
        Assert.Equal(28L, readmem.TryParseArguments(0, new[] { "x", "#28" }, out error)[1]);
        Assert.Null(readmem.TryParseArguments(0, new[] { "x" }, out error));
        Assert.Null(error);
    }

    [Fact]
    public void ScriptLinesLoseCommentsAndLabelsAreReplacedOnlyAsWholeTokens()
    {
        var lines = new System.Collections.Generic.List<string> { "  mov eax,1 // set", "jmp lbl", "db 'a//b'" };
        SourceProcessor.StripLineComments(lines);
        Assert.Equal("mov eax,1 ", lines[0]);
        Assert.Equal("db 'a//b'", lines[2]);
        Assert.Equal("jmp 140001000", SourceProcessor.ReplaceToken("jmp lbl", "lbl", "140001000"));
        Assert.Equal("jmp lbl", SourceProcessor.ReplaceToken("jmp lbl", "lbl2", "10"));
        Assert.Equal(new[] { "a", " b" }, SourceProcessor.ParseArguments(0, "f(a, b)", false));
    }
}
