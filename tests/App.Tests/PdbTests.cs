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
}
