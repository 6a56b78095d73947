using System.IO;
using Xunit;

public class Debugger2Tests
{
    [Fact]
    public void ScriptByteTablesRoundTripThroughFilesAndPatchAtAnOffset()
    {
        string path = Path.Combine(Path.GetTempPath(), "debugger2-" + System.Guid.NewGuid().ToString("N") + ".bin");
        try
        {
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 });
            var table = SymbolFileIO.ReadLuaTableFromFile(path);
            Assert.Equal(3, System.Convert.ToInt32(table[2]));
            SymbolFileIO.WriteLuaTableToFile(path, table);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(path));
            var patch = new Neo.IronLua.LuaTable();
            patch[0] = 9;
            patch[1] = 8;
            SymbolFileIO.WriteLuaTableAtOffset(path, patch, 3);
            Assert.Equal(new byte[] { 1, 2, 3, 9, 8 }, File.ReadAllBytes(path));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
