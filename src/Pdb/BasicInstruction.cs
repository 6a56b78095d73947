/// <summary>
/// Node with no payload: Create reads nothing from the stream and only records layout info, index
/// and owner.
/// </summary>
public sealed class BasicInstruction : SequenceNode
{
	public static readonly OpCode[] ShortCodes = new OpCode[] { (OpCode)6, (OpCode)4430 };

	public static BasicInstruction Create(IBinaryStream stream, ResourceIndex resourceIndex, int index, OpCode owner)
	{
		BasicInstruction instruction = new BasicInstruction();
		instruction.SetLayoutInfo(resourceIndex);
		instruction.SetIndex(index);
		instruction.SetOwner(owner);
		return instruction;
	}
}
