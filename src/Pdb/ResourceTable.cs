using System.Collections.Generic;

/// <summary>
/// An annotation at a code address (S_ANNOTATION): address, then a count and that many
/// zero-terminated strings.
/// </summary>
public sealed class ResourceTable : SequenceNode
{
    public static readonly OpCode[] SupportedCodes = new OpCode[] { OpCode.S_ANNOTATION };

    private uint offset;
    private ushort segment;
    private IReadOnlyList<string> strings;

    public uint GetOffset() => offset;

    public ushort GetSegment() => segment;

    public IReadOnlyList<string> GetStrings() => strings;

    public static ResourceTable Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        ResourceTable result = new ResourceTable();
        result.SetLayoutInfo(layout);
        result.SetIndex(index);
        result.SetOwner(owner);
        result.offset = stream.ReadUInt32();
        result.segment = stream.ReadUInt16();
        ushort count = stream.ReadUInt16();
        List<string> list = new List<string>(count);
        for (int i = 0; i < count; i++)
        {
            list.Add(stream.ReadNativeText().GetText());
        }
        result.strings = list;
        return result;
    }
}
