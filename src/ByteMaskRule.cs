/// <summary>
/// Picks a formatting template by memory operand size. When the size in bytes is 0, or its bit is
/// set in allowedSizes, the configured template is used. Otherwise a size-mismatch template is
/// used, with the register filled into both slots.
/// </summary>
internal sealed class ByteMaskRule : InstructionEncoder3
{
	private readonly int allowedSizes;

	private readonly KeyDescriptor template;

	private readonly Register2 register;

	public ByteMaskRule(int allowedSizes, string templateText, Register2 register)
	{
		this.allowedSizes = allowedSizes;
		template = new KeyDescriptor(templateText);
		this.register = register;
	}

	private static readonly KeyDescriptor sizeMismatchTemplate = new KeyDescriptor(ResourceStringTable.GetString(105062407));

	public override void EncodeInstruction(ProfileSettings ctx, in CodeWriter2 info, out EncodingInfo res)
	{
		int size = InstructionEncoder3.GetSizeInBytes(info.GetMemoryMode());
		// Example: with allowedSizes 12 (4|8), a size of 4 is accepted, while a size of 2 gives 2
		// & 12 = 0 and falls through to the mismatch.
		if (size == 0 || (size & allowedSizes) != 0)
		{
			res = new EncodingInfo(template, in info, BlockKind.None);
			return;
		}
		res = default(EncodingInfo);
		res.Template = sizeMismatchTemplate;
		res.Count = 2;
		res.Value0 = (byte)(int)register;
		res.Value1 = (byte)(int)register;
		// Both slots use index -2 and the same register value.
		res.Index0 = -2;
		res.Index1 = -2;
	}
}
