using System.Collections.Generic;

/// <summary>
/// A field list (LF_FIELDLIST): the members of a class, union or enum, one after another, each
/// starting with its own leaf kind and padded with bytes of 0xF0 and above. Data members, static
/// members, base classes, virtual base classes, nested types and the continuation index become
/// children; methods, enumerators, friends and vtable entries are read past. An unknown leaf ends
/// the list, since its length cannot be known.
/// </summary>
public sealed class OperandSequence : ContentOwner
{
    public static readonly RecordKind2[] SupportedCodes = new RecordKind2[] { RecordKind2.LF_FIELDLIST };

    private List<ContentOwner> children;

    public IReadOnlyList<ContentOwner> Children()
    {
        return children;
    }

    public static OperandSequence Create(IBinaryStream stream, RecordKind2 kind, long end)
    {
        OperandSequence list = new OperandSequence();
        list.SetContent(kind);
        list.children = new List<ContentOwner>();
        while (stream.Position + 2 <= end)
        {
            RecordKind2 leaf = (RecordKind2)stream.ReadUInt16();
            ContentOwner child = ReadMember(stream, leaf);
            if (child != null)
            {
                list.children.Add(child);
            }
            else if (!SkipMember(stream, leaf))
            {
                break;
            }
            while (stream.Position < end)
            {
                if (stream.ReadByte() < 0xf0)
                {
                    stream.Position--;
                    break;
                }
            }
        }
        return list;
    }

    private static ContentOwner ReadMember(IBinaryStream stream, RecordKind2 leaf)
    {
        switch (leaf)
        {
            case RecordKind2.LF_MEMBER:
                return TraceRecord.Create(stream, leaf);
            case RecordKind2.LF_STMEMBER:
                return SecondaryInstructionNode.Create(stream, leaf);
            case RecordKind2.LF_BCLASS:
                return ValueInstructionNode.Create(stream, leaf);
            case RecordKind2.LF_VBCLASS:
            case RecordKind2.LF_IVBCLASS:
                return ChainLinkD.Read(stream, leaf);
            case RecordKind2.LF_INDEX:
                return TypedPayload.Create(stream, leaf);
            case RecordKind2.LF_NESTTYPE:
                return PathSegmentHost.Create(stream, leaf);
        }
        return null;
    }

    private static bool SkipMember(IBinaryStream stream, RecordKind2 leaf)
    {
        switch (leaf)
        {
            case RecordKind2.LF_ONEMETHOD:
                ItemKind property = PackedHeader.FromSource(stream).GetKind();
                stream.ReadUInt32();
                // Introducing virtual methods carry their vtable offset.
                if (property == ItemKind.IntroducingVirtual || property == ItemKind.PureIntroducingVirtual)
                {
                    stream.ReadUInt32();
                }
                stream.ReadNativeText();
                return true;
            case RecordKind2.LF_METHOD:
                stream.ReadUInt16();
                stream.ReadUInt32();
                stream.ReadNativeText();
                return true;
            case RecordKind2.LF_ENUMERATE:
                stream.ReadUInt16();
                stream.ReadVariant();
                stream.ReadNativeText();
                return true;
            case RecordKind2.LF_VFUNCTAB:
            case RecordKind2.LF_FRIENDCLS:
                stream.ReadUInt16();
                stream.ReadUInt32();
                return true;
            case RecordKind2.LF_FRIENDFCN:
            case RecordKind2.LF_NESTTYPEEX:
            case RecordKind2.LF_MEMBERMODIFY:
                stream.ReadUInt16();
                stream.ReadUInt32();
                stream.ReadNativeText();
                return true;
            case RecordKind2.LF_VFUNCOFF:
                stream.ReadUInt16();
                stream.ReadUInt32();
                stream.ReadUInt32();
                return true;
        }
        return false;
    }
}
