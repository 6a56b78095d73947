/// <summary>
/// Pairs a content kind given by the caller with one operand type token and a 16-bit flag word read
/// from the stream.
/// </summary>
public sealed class OperandInstruction : ContentOwner
{
	public static readonly RecordKind2[] SupportedMnemonics = new RecordKind2[] { (RecordKind2)4097 };

	private PrimitiveType primaryOperand;
	private ElementFlags memoryRef;

	public PrimitiveType GetPrimaryOperand()
	{
		return primaryOperand;
	}

	private void SetPrimaryOperand(PrimitiveType value)
	{
		primaryOperand = value;
	}

	public ElementFlags GetMemoryRef()
	{
		return memoryRef;
	}

	private void SetMemoryRef(ElementFlags value)
	{
		memoryRef = value;
	}

	public static OperandInstruction Create(IBinaryStream stream, RecordKind2 kind)
	{
		OperandInstruction instruction = new OperandInstruction();
		instruction.SetContent(kind);
		// PrimitiveType.FromToken reads from the same stream, so it must run before the flag word
		// is read.
		instruction.SetPrimaryOperand(PrimitiveType.FromToken(stream));
		instruction.SetMemoryRef((ElementFlags)stream.ReadUInt16());
		return instruction;
	}
}
