/// <summary>
/// Gives a read-only view of one SecondaryInstructionNode inside its NodeTreeView. The name comes
/// from the node's text. The signature is the node's left operand, and the kind is read from that
/// signature. The slot is a ModuleExport looked up in the owner's ElementCache by the node's right
/// operand.
/// </summary>
public class MemberView
{
	private readonly NodeTreeView owner;

	private readonly SecondaryInstructionNode descriptor;

	internal MemberView(NodeTreeView owner, SecondaryInstructionNode descriptor)
	{
		this.owner = owner;
		this.descriptor = descriptor;
	}

	public NodeTreeView GetOwner()
	{
		return owner;
	}

	public SecondaryInstructionNode GetDescriptor()
	{
		return descriptor;
	}

	public string Name
	{
		get
		{
			return GetDescriptor().NameValue.GetText();
		}
	}

	/// <summary>
	/// The lookup in the ElementCache runs again on every call, and its result is not cached.
	/// </summary>
	public ModuleExport GetSlot()
	{
		ElementCache elements = GetOwner().GetOwner();
		return elements[GetDescriptor().GetRightOperand()];
	}

	public PackedHeader GetSignature()
	{
		return GetDescriptor().GetLeftOperand();
	}

	public ItemKind GetKind()
	{
		return GetSignature().GetKind();
	}

	/// <summary>
	/// ToString joins the kind, the slot name and the member name with literals from the resource
	/// table, so it depends on the slot lookup succeeding.
	/// </summary>
	public override string ToString()
	{
		// The (4, 3) arguments are only sizing hints, for literal length and the number of
		// formatted values.
		System.Runtime.CompilerServices.DefaultInterpolatedStringHandler stringHandler = new System.Runtime.CompilerServices.DefaultInterpolatedStringHandler(4, 3);
		stringHandler.AppendLiteral(ResourceStringTable.GetString(105045972));
		stringHandler.AppendFormatted<ItemKind>(GetKind());
		stringHandler.AppendLiteral(ResourceStringTable.GetString(104906812));
		stringHandler.AppendFormatted(GetSlot().Name);
		stringHandler.AppendLiteral(ResourceStringTable.GetString(105041300));
		stringHandler.AppendFormatted(Name);
		return stringHandler.ToStringAndClear();
	}
}
