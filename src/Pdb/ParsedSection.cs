public sealed class ParsedSection : SequenceNode
{
    private uint itemCount;
    private PrimitiveType[] items;
    private uint[] values;
    public static readonly OpCode[] SupportedOpCodes = new OpCode[2]
    {
        (OpCode)4443,
        (OpCode)4442
    };
    public uint GetItemCount()
    {
        return this.itemCount;
    }
    private void SetItemCount(uint count)
    {
        this.itemCount = count;
    }
    public PrimitiveType[] GetItems()
    {
        return this.items;
    }
    private void SetItems(PrimitiveType[] newItems)
    {
        this.items = newItems;
    }
    public uint[] GetValues()
    {
        return this.values;
    }
    private void SetValues(uint[] newValues)
    {
        this.values = newValues;
    }
    public static ParsedSection Read(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner, uint size)
    {
        long start = stream.Position;
        ParsedSection section = new ParsedSection();
        section.SetLayoutInfo(layout);
        section.SetIndex(index);
        section.SetOwner(owner);
        section.SetItemCount(stream.ReadUInt32());
        section.SetItems(new PrimitiveType[(int)section.GetItemCount()]);
        section.SetValues(new uint[(int)section.GetItemCount()]);
        for (int i = 0; i < section.GetItems().Length; i++)
        {
            section.GetItems()[i] = PrimitiveType.FromToken(stream);
        }
        int valueCount = (int)((long)size - (stream.Position - start)) / 4;
        bool tooMany = valueCount > section.GetValues().Length;
        if (tooMany)
        {
            valueCount = section.GetValues().Length;
        }
        for (int j = 0; j < valueCount; j++)
        {
            section.GetValues()[j] = stream.ReadUInt32();
        }
        return section;
    }
}
