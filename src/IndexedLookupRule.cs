/*
 * Builds EncodingInfo from a default key and block kind, and when the settings' flag is on and the
 * writer's aehw() value is a valid index, swaps in the matching indexed key and steps the aacl
 * state back one level.
 */
using System;

internal sealed class IndexedLookupRule : InstructionEncoder3
{
	private readonly KeyDescriptor defaultKey;

	private readonly KeyDescriptor[] indexedKeys;

	private readonly BlockKind blockKind;

	public IndexedLookupRule(string key, KeyDescriptor[] keys, BlockKind kind)
	{
		defaultKey = new KeyDescriptor(key);
		indexedKeys = keys;
		blockKind = kind;
	}

	public override void EncodeInstruction(ProfileSettings settings, in CodeWriter2 writer, out EncodingInfo info)
	{
		info = new EncodingInfo(defaultKey, in writer, blockKind);
		int index = writer.aehw();
		// An index outside indexedKeys keeps the default template.
		if (settings.IsFlag24() && index >= 0 && index < indexedKeys.Length)
		{
			info.Template = indexedKeys[index];
			RewindState(ref info);
		}
	}

	/// <summary>
	/// Only aacl values 4 and 3 are accepted, each clearing its own field to -1 before the
	/// decrement; any other value throws.
	/// </summary>
	internal static void RewindState(ref EncodingInfo info)
	{
		switch (info.aacl)
		{
		default:
			throw new InvalidOperationException();
		case 4:
			info.Index3 = -1;
			break;
		case 3:
			info.aacy = -1;
			break;
		}
		info.aacl--;
	}
}
