/// <summary>
/// Builds a definition node from a binary stream: Create sets layout, index and owner on a new
/// node, then reads one text value into Reference; OpCodes lists only TextReference.
/// </summary>
public sealed class InstructionDefinition : SequenceNode
{
    public NativeTextValue Reference;

    public static readonly OpCode[] OpCodes = new OpCode[] { OpCode.TextReference };

    public static InstructionDefinition Create(IBinaryStream stream, ResourceIndex layout, int index, OpCode owner)
    {
        InstructionDefinition definition = new InstructionDefinition();
        definition.SetLayoutInfo(layout);
        definition.SetIndex(index);
        definition.SetOwner(owner);
        definition.Reference = stream.ReadNativeText();
        return definition;
    }
}
