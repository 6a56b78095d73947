using System.Text;
using Xunit;

public class PdbTests
{
    /// <summary>One CodeView symbol record: 16-bit length (kind + body), 16-bit kind, body.</summary>
    private static void Record(BinaryWriter writer, OpCode kind, Action<BinaryWriter> body)
    {
        var bytes = new MemoryStream();
        body(new BinaryWriter(bytes));
        writer.Write((ushort)(bytes.Length + 2));
        writer.Write((ushort)kind);
        writer.Write(bytes.ToArray());
    }

    private static void Name(BinaryWriter writer, string name)
    {
        writer.Write(Encoding.UTF8.GetBytes(name));
        writer.Write((byte)0);
    }

    [Fact]
    public void SymbolIndexNestsABlockInsideItsProcedure()
    {
        // Module stream: signature 4, then S_GPROC32 at 4 holding S_BLOCK32, S_END of the block,
        // S_END of the procedure.
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write(4);
        const int procedure = 4;
        const int procedureLength = 4 + 35 + 5;
        const int block = procedure + procedureLength;
        const int blockLength = 4 + 18 + 1;
        const int blockEnd = block + blockLength;
        const int procedureEnd = blockEnd + 4;
        Record(writer, OpCode.S_GPROC32, w =>
        {
            w.Write(0u); w.Write((uint)procedureEnd); w.Write(0u); w.Write(0x20u); w.Write(0u); w.Write(0u);
            w.Write(0x1003u); w.Write(0x100u); w.Write((ushort)1); w.Write((byte)0); Name(w, "main");
        });
        Record(writer, OpCode.S_BLOCK32, w =>
        {
            w.Write((uint)procedure); w.Write((uint)blockEnd); w.Write(8u); w.Write(0x108u); w.Write((ushort)1); Name(w, "");
        });
        Record(writer, OpCode.S_END, w => { });
        Record(writer, OpCode.S_END, w => { });

        IBinaryStream input = new ByteArrayStream(stream.ToArray()) { Position = 4 };
        var index = new ResourceIndex(input);

        Assert.Equal(4, index.GetEntries().Count);
        var proc = Assert.IsType<MemoryRegion3>(index[OpCode.S_GPROC32].Single());
        Assert.Equal("main", proc.Parent.GetText());
        Assert.Equal(0x100u, proc.GetCount());
        var child = Assert.IsType<RecordSnapshot>(Assert.Single(proc.GetChildNodes()));
        Assert.Equal(0x108u, child.GetOffset());
        Assert.Same(proc, child.GetNextNode());
        Assert.Same(child, index.GetItemByOffset(block));
        Assert.False(index.TryGetItemByOffset(block + 2, out _));
    }

    [Fact]
    public void ConstantReadsItsNumericLeafAndName()
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        Record(writer, OpCode.S_CONSTANT, w => { w.Write(0x74u); w.Write((ushort)0x8003); w.Write(-5); Name(w, "LIMIT"); });
        Record(writer, OpCode.S_CONSTANT, w => { w.Write(0x74u); w.Write((ushort)12); Name(w, "SMALL"); });

        var index = new ResourceIndex(new ByteArrayStream(stream.ToArray()));
        var constants = index[OpCode.S_CONSTANT].Cast<ArrayItemReader>().ToArray();

        Assert.Equal(-5, constants[0].Value);
        Assert.Equal("LIMIT", constants[0].Name.GetText());
        Assert.Equal((ushort)12, constants[1].Value);
        Assert.Equal("SMALL", constants[1].Name.GetText());
        Assert.Equal(ElementKind.Int32, constants[1].GetHeader().GetElementKind());
    }

    /// <summary>An MSF 7.00 file, block size 512: superblock, two free-page-map blocks, the block
    /// map, the directory, then each stream in whole blocks.</summary>
    private static byte[] Msf(params byte[][] streams)
    {
        const int size = 512;
        var blocks = new List<byte[]>();
        var directory = new BinaryWriter(new MemoryStream());
        directory.Write(streams.Length);
        foreach (var stream in streams) directory.Write(stream.Length);
        int next = 5;
        foreach (var stream in streams)
            for (int i = 0; i < (stream.Length + size - 1) / size; i++) directory.Write(next++);
        var dir = ((MemoryStream)directory.BaseStream).ToArray();
        var file = new byte[next * size];
        var super = new BinaryWriter(new MemoryStream(file));
        super.Write(Encoding.ASCII.GetBytes("Microsoft C/C++ MSF 7.00\r\n\u001aDS\0\0\0"));
        super.Write(size); super.Write(1); super.Write(next); super.Write(dir.Length); super.Write(0); super.Write(3);
        BitConverter.GetBytes(4).CopyTo(file, 3 * size);
        dir.CopyTo(file, 4 * size);
        next = 5;
        foreach (var stream in streams)
        {
            stream.CopyTo(file, next * size);
            next += (stream.Length + size - 1) / size;
        }
        return file;
    }

    [Fact]
    public void PdbSessionListsModulesAndTypes()
    {
        var symbols = new MemoryStream();
        var writer = new BinaryWriter(symbols);
        writer.Write(4);
        Record(writer, OpCode.S_OBJNAME, w => { w.Write(0u); Name(w, "mod.obj"); });
        var symbolBytes = symbols.ToArray();

        var modules = new BinaryWriter(new MemoryStream());
        modules.Write(0u); modules.Write(new byte[28]); modules.Write((ushort)0);
        modules.Write((ushort)4); modules.Write(symbolBytes.Length); modules.Write(0); modules.Write(0);
        modules.Write((ushort)1); modules.Write((ushort)0); modules.Write(0u); modules.Write(0u); modules.Write(0u);
        Name(modules, "mod.obj"); Name(modules, "lib.lib");
        while (modules.BaseStream.Length % 4 != 0) modules.Write((byte)0);
        var moduleBytes = ((MemoryStream)modules.BaseStream).ToArray();

        var files = new BinaryWriter(new MemoryStream());
        files.Write((ushort)1); files.Write((ushort)1); files.Write((ushort)0); files.Write((ushort)1);
        files.Write(4u); files.Write(Encoding.ASCII.GetBytes("x.h\0a.cpp\0"));
        var fileBytes = ((MemoryStream)files.BaseStream).ToArray();

        var dbi = new BinaryWriter(new MemoryStream());
        dbi.Write(-1); dbi.Write(19990903u); dbi.Write(1u);
        for (int i = 0; i < 6; i++) dbi.Write((ushort)0xffff);
        dbi.Write(moduleBytes.Length); dbi.Write(0); dbi.Write(0); dbi.Write(fileBytes.Length);
        dbi.Write(0); dbi.Write(0); dbi.Write(0); dbi.Write(0); dbi.Write((ushort)0); dbi.Write((ushort)0x8664); dbi.Write(0);
        dbi.Write(moduleBytes); dbi.Write(fileBytes);

        // TPI: 0x1000 a field list with int x at 0 and int y at 4, 0x1001 struct Point of 8 bytes.
        var types = new BinaryWriter(new MemoryStream());
        TypeRecord(types, RecordKind2.LF_FIELDLIST, w =>
        {
            foreach (var (name, offset) in new[] { ("x", 0), ("y", 4) })
            {
                w.Write((ushort)RecordKind2.LF_MEMBER); w.Write((ushort)3); w.Write(0x74u); w.Write((ushort)offset); Name(w, name);
                while (w.BaseStream.Length % 4 != 0) w.Write((byte)(0xf0 + 4 - w.BaseStream.Length % 4));
            }
        });
        TypeRecord(types, RecordKind2.LF_STRUCTURE, w =>
        {
            w.Write((ushort)2); w.Write((ushort)0); w.Write(0x1000u); w.Write(0u); w.Write(0u); w.Write((ushort)8); Name(w, "Point");
        });
        var typeBytes = ((MemoryStream)types.BaseStream).ToArray();
        var tpi = new BinaryWriter(new MemoryStream());
        tpi.Write(20040203u); tpi.Write(56u); tpi.Write(0x1000u); tpi.Write(0x1002u); tpi.Write(typeBytes.Length);
        tpi.Write((ushort)0xffff); tpi.Write((ushort)0xffff); tpi.Write(4u); tpi.Write(0x3ffffu);
        tpi.Write(new byte[24]); tpi.Write(typeBytes);

        var path = Path.GetTempFileName();
        try
        {
            var id = Guid.NewGuid();
            var info = new BinaryWriter(new MemoryStream());
            info.Write(20000404u); info.Write(0x5eed5eedu); info.Write(3u); info.Write(id.ToByteArray());
            info.Write(0u); info.Write(0u); info.Write(0u); info.Write(0u); info.Write(0u);
            File.WriteAllBytes(path, Msf(new byte[0], ((MemoryStream)info.BaseStream).ToArray(), ((MemoryStream)tpi.BaseStream).ToArray(), ((MemoryStream)dbi.BaseStream).ToArray(), symbolBytes));
            using (var reader = new ContainerReader(path))
            {
                Assert.Equal(id, reader.GetFileId());
                Assert.Equal(3, reader.GetBoxCount());
                Assert.Empty(reader.GetItems());
            }
            using var cache = new ElementCache(path);
            var module = Assert.Single(cache.GetSession().GetDirectory().GetModules());
            Assert.Equal("mod.obj", module.Primary.GetText());
            Assert.Equal("lib.lib", module.Secondary.GetText());
            Assert.Equal(new[] { "a.cpp" }, module.GetStrings());
            var obj = Assert.IsType<TokenEntry>(Assert.Single(module.GetBlobs()[OpCode.S_OBJNAME]));
            Assert.Equal("mod.obj", obj.Name.GetText());

            var point = Assert.IsType<NamedInstruction>(Assert.Single(cache.GetVisibleItems()));
            Assert.Equal("Point", point.Name);
            Assert.Equal(8ul, point.GetAddress());
            Assert.Equal(new[] { ("x", 0ul), ("y", 4ul) }, point.GetNodes().Select(n => (n.Name, n.GetOffset())));
            Assert.Equal(4ul, point.GetNodes()[1].GetSlot().GetAddress());
        }
        finally
        {
            File.Delete(path);
        }
    }

    /// <summary>One CodeView type record, padded to 4 bytes: 16-bit length, 16-bit leaf kind, body.</summary>
    private static void TypeRecord(BinaryWriter writer, RecordKind2 kind, Action<BinaryWriter> body)
    {
        var bytes = new MemoryStream();
        var w = new BinaryWriter(bytes);
        body(w);
        while ((bytes.Length + 4) % 4 != 0) w.Write((byte)(0xf0 + 4 - bytes.Length % 4));
        writer.Write((ushort)(bytes.Length + 2));
        writer.Write((ushort)kind);
        writer.Write(bytes.ToArray());
    }
}
