using Xunit;

public class TrainerTests
{
    [Fact]
    public void ScriptHostRunsAScriptAndReportsAFailingOne()
    {
        using var host = new LuaScriptHost();
        Assert.True(host.RunScript("x = 40 + 2", SymbolMode.Default));
        Assert.True(host.RunScript("assert(x == 42)", SymbolMode.Default));
        Assert.False(host.RunScript("error('no game')", SymbolMode.Default));
        Assert.False(host.RunScript("if then", SymbolMode.Default));
    }
}
