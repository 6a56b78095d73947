/*
 * Fills EncodingInfo from a fixed template with constant slots and indices, choosing aacr by the
 * width given at construction.
 */
using System;

internal sealed class VariantLookupRule : InstructionEncoder3
{
	private readonly int width;

	private readonly KeyDescriptor key;

	public VariantLookupRule(int width, string key)
	{
		this.width = width;
		this.key = new KeyDescriptor(key);
	}

	public override void EncodeInstruction(ProfileSettings settings, in CodeWriter2 writer, out EncodingInfo info)
	{
		info = default(EncodingInfo);
		info.Template = key;
		info.aacl = 2;
		info.Slot0 = RegisterCode.None;
		info.Slot1 = RegisterCode.None;
		info.aacs = 38;
		info.Index0 = -3;
		info.Index1 = -3;
		// Only 16, 32 and 64 are accepted; a rule built with another width throws on every encode
		// call, not when it is constructed.
		switch (width)
		{
		default:
			throw new InvalidOperationException();
		case 16:
			info.aacr = 21;
			break;
		case 32:
			info.aacr = 37;
			break;
		case 64:
			info.aacr = 53;
			break;
		}
	}
}
