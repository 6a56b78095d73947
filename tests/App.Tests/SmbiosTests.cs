using System.Text;
using App;
using Xunit;

public class SmbiosTests
{
    private static void Record(List<byte> table, byte type, byte[] body, params string[] strings)
    {
        table.Add(type); table.Add((byte)(4 + body.Length)); table.Add(0x10); table.Add(type);
        table.AddRange(body);
        foreach (string s in strings) { table.AddRange(Encoding.ASCII.GetBytes(s)); table.Add(0); }
        if (strings.Length == 0) table.Add(0);
        table.Add(0);
    }

    [Fact]
    public void ParseTablesWalksRecordsAndTheirStringSets()
    {
        var table = new List<byte>();
        Record(table, 8, new byte[] { 1, 0x0B, 2, 0x0B, 0x1F }, "J1", "LAN");   // port connector
        Record(table, 200, new byte[] { 9, 9 });                                  // OEM type, no parser, no strings
        var memory = new byte[0x5C - 4];
        memory[0x10 - 4] = 1; memory[0x19 - 4] = 2; memory[0x1A - 4] = 3;         // device locator, asset tag, part number
        Record(table, 17, memory, "DIMM0", "Asset-7", "PN-42");
        Record(table, 11, new byte[] { 2 }, "oem one", "oem two");
        Record(table, 127, new byte[0]);
        Record(table, 11, new byte[] { 1 }, "after end");
        var raw = new List<byte> { 0, 3, 4, 0 };
        raw.AddRange(BitConverter.GetBytes(table.Count));
        raw.AddRange(table);

        var tables = new ItemCollection5(raw.ToArray());
        Assert.Equal(new Version(3, 4), tables.Header.GetSpecVersion());
        Assert.Equal(3, tables.GetItems().Count);
        var port = Assert.Single(tables.EnumerateItems<LocalizedTextProvider>());
        Assert.Equal("J1", port.GetPrimaryLabel());
        Assert.Equal("LAN", port.GetSecondaryLabel());
        var dimm = Assert.Single(tables.EnumerateItems<MetadataReader4>());
        Assert.Equal("DIMM0", dimm.GetDisplayName());
        Assert.Equal("Asset-7", dimm.GetAuthor());
        Assert.Equal("PN-42", dimm.GetCopyright());
        Assert.Equal(new[] { "oem one", "oem two" }, Assert.Single(tables.EnumerateItems<NameListProvider>()).GetNames2());
    }
}
