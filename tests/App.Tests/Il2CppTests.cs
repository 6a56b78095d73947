using System.Reflection;
using System.Text;
using Xunit;

public class Il2CppTests
{
    [Fact]
    public void CompressedIntegersDecodeByTheirLeadingBits()
    {
        var reader = new ReflectiveBinaryReader(new MemoryStream(new byte[] { 0x81, 0x2C, 0xC0, 0x01, 0x00, 0x00, 0x05 }));
        Assert.Equal(300u, reader.ReadVarUInt(0, out int length));
        Assert.Equal(2, length);
        Assert.Equal(65536u, reader.ReadVarUInt(2, out length));
        Assert.Equal(4, length);
        Assert.Equal(-3, reader.ReadVarInt(6, out _));
    }

    [Fact]
    public void MetadataRowsSkipFieldsOutsideTheCurrentVersion()
    {
        var bytes = new byte[64];
        for (int i = 0; i < 16; i++)
            BitConverter.GetBytes(i + 1).CopyTo(bytes, i * 4);
        var reader = new ReflectiveBinaryReader(new MemoryStream(bytes));
        float saved = SymbolLoader.Threshold;
        try
        {
            // Version 24 image rows have no custom attribute range (Scale, Span): the next row
            // starts right after Mask.
            SymbolLoader.Threshold = 24f;
            PageWindow[] rows = reader.ReadObjectsAt<PageWindow>(0, 2);
            Assert.Equal(8u, rows[0].Mask);
            Assert.Equal(0, rows[0].Scale);
            Assert.Equal(9, rows[1].NameIndex);
            SymbolLoader.Threshold = 24.1f;
            PageWindow row = reader.ReadObjectAt<PageWindow>(0);
            Assert.Equal(9, row.Scale);
            Assert.Equal(10u, row.Span);
        }
        finally
        {
            SymbolLoader.Threshold = saved;
        }
    }

    /// <summary>One metadata row: every field the current version reads, in order; missing
    /// values are -1 for indexes and 0 otherwise.</summary>
    private static byte[] Row(Type type, Dictionary<string, long> values)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        foreach (FieldInfo field in type.GetFields().Where(f => f.FieldType.IsPrimitive && TypeSizeCalculator.ShouldSerializeField(f)))
        {
            long value = values.TryGetValue(field.Name, out long v) ? v : (field.Name.EndsWith("Index") ? -1 : 0);
            if (field.FieldType == typeof(ushort)) writer.Write((ushort)value); else writer.Write((uint)value);
        }
        return stream.ToArray();
    }

    [Fact]
    public void GlobalMetadataLoadsItsTablesFromTheHeaderOffsets()
    {
        // Release 2018 leaves a version 24 file at 24, so the rows are written for 24.
        float saved = SymbolLoader.Threshold;
        SymbolLoader.Threshold = 24f;
        byte[] names = Encoding.UTF8.GetBytes("Asm.dll\0Ns\0T\0");
        byte[] image = Row(typeof(PageWindow), new() { ["NameIndex"] = 0, ["TakeCount"] = 1 });
        byte[] type = Row(typeof(MemberNode), new() { ["NameIndex"] = 11, ["NamespaceIndex"] = 8 });
        int headerSize = Row(typeof(IndexHeader), new()).Length;
        byte[] header = Row(typeof(IndexHeader), new()
        {
            ["Signature"] = 0xFAB11BAF, ["Version"] = 24,
            ["NameStart"] = headerSize, ["NameSize"] = names.Length,
            ["ImagesOffset"] = headerSize + names.Length, ["ImagesSize"] = image.Length,
            ["TypeDefinitionsOffset"] = headerSize + names.Length + image.Length, ["TypeDefinitionsSize"] = type.Length,
        });
        try
        {
            ModuleImage loaded = ModuleImage.Load(header.Concat(names).Concat(image).Concat(type).ToArray(), new[] { 2018 });
            SymbolLoader.Layout = loaded;
            Assert.Equal(24f, SymbolLoader.Threshold);
            Assert.Equal("Asm.dll", loaded.blocks.Single().Name);
            Assert.Equal("Ns.T", loaded.sections.Single().GetFullName());
            Assert.Same(loaded.sections[0], loaded.blocks[0].PageItems.Single());
        }
        finally
        {
            SymbolLoader.Layout = null;
            SymbolLoader.Threshold = saved;
        }
    }

    [Fact]
    public void GenericArgumentsNameTheEnclosingMethodsOrTypesParameters()
    {
        var module = Mono.Cecil.ModuleDefinition.CreateModule("Sample", Mono.Cecil.ModuleKind.Dll);
        var list = new Mono.Cecil.TypeDefinition("", "List`1", Mono.Cecil.TypeAttributes.Public);
        list.GenericParameters.Add(new Mono.Cecil.GenericParameter("T", list));
        var holder = new Mono.Cecil.TypeDefinition("", "Holder`1", Mono.Cecil.TypeAttributes.Public);
        holder.GenericParameters.Add(new Mono.Cecil.GenericParameter("U", holder));
        var method = new Mono.Cecil.MethodDefinition("Make", Mono.Cecil.MethodAttributes.Public, module.TypeSystem.Void);
        method.GenericParameters.Add(new Mono.Cecil.GenericParameter("T", method));
        holder.Methods.Add(method);
        module.Types.Add(list);
        module.Types.Add(holder);
        var node = new MemberNode();
        MetadataCaches.BlpToType[node] = list;
        try
        {
            TypeSignature Instance(TypeSignature argument) => new TypeSignature { BaseType = node, HasBaseType = true, HasArgumentList = true, Arguments = new[] { argument } };
            var providers = new Mono.Cecil.IGenericParameterProvider[] { holder };

            // List<T> inside Make<T>: the method's T, not List's own.
            var ofT = (Mono.Cecil.GenericInstanceType)TypeResolver.ResolveSignature(Instance(new TypeSignature { SimpleName = "T" }), method, providers);
            Assert.Same(method.GenericParameters[0], ofT.GenericArguments[0]);

            // List<U[]> inside Make<T>: only the declaring type holds U.
            var ofArray = (Mono.Cecil.GenericInstanceType)TypeResolver.ResolveSignature(Instance(new TypeSignature { IsModified = true, ModifierKind = 1, InnerType = new TypeSignature { SimpleName = "U" } }), method, providers);
            Assert.Same(holder.GenericParameters[0], ((Mono.Cecil.ArrayType)ofArray.GenericArguments[0]).ElementType);
        }
        finally
        {
            MetadataCaches.BlpToType.Remove(node);
        }
    }
}
