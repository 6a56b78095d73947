using Xunit;

public class WatchersTests
{
    [Fact]
    public void PairParserReadsValuesNestedBlocksAndKeepsTheFirstOfARepeatedKey()
    {
        var tree = PairParser.ParseObject("\"root\" { \"0\" { \"idItem\" \"3\" } \"1\" { \"idItem\" \"4\" \"valueItem\" \"live\\\\Saves\\\\a\" } } \"v\" \"1\" \"v\" \"2\"");
        Assert.Equal("1", tree.FindValue("v"));
        var root = tree.GetChildren()["root"];
        Assert.Equal(new[] { "0", "1" }, root.GetChildren().Keys);
        Assert.Equal("live\\\\Saves\\\\a", root.GetChildren()["1"].FindValue("valueItem"));
        Assert.Null(root.GetChildren()["0"].FindValue("valueItem"));
    }

    [Fact]
    public void PairParserStopsAtAnUnterminatedBlockAndKeepsWhatCameBefore()
    {
        var tree = PairParser.ParseObject("\"a\" \"1\" \"b\" { \"c\" \"2\"");
        Assert.Equal("1", tree.FindValue("a"));
        Assert.Empty(tree.GetChildren());
    }
}
