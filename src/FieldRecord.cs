/*
 * One field row of the global metadata: name, type and token. The helpers resolve the type from
 * the loaded binary, the field's own index in the metadata field table, its default value and,
 * for fields with RVA data, the initial bytes.
 */
using System;

public sealed class FieldRecord
{
	public int NameIndex;
	public int TypeIndex;
	[ScaleBounds(Maximum = 24f)]
	public int CustomAttributeIndex;
	public uint Token;

	public string Name => SymbolLoader.Layout?.GetName(NameIndex);

	public PackedRecord GetFieldType()
	{
		return SymbolLoader.CurrentBinary?.GetRecord(TypeIndex);
	}

	/// <summary>
	/// The position of this row in the metadata field table, or -1 when no metadata is loaded.
	/// </summary>
	public int GetFieldIndex()
	{
		return SymbolLoader.Layout == null ? -1 : Array.IndexOf(SymbolLoader.Layout.symbolRefs, this);
	}

	public ValueSlot GetDefaultValue()
	{
		return SymbolLoader.Layout?.GetFieldDefault(this);
	}

	/// <summary>
	/// The bytes a field with RVA data starts with: as many bytes as its type's class size, read at
	/// its default value's data index. Null when there is no such entry.
	/// </summary>
	public byte[] InitialData
	{
		get
		{
			ModuleImage image = SymbolLoader.Layout;
			if (image == null)
			{
				return null;
			}
			(int dataIndex, int _) = image.GetRange(GetFieldIndex());
			if (dataIndex < 0)
			{
				return null;
			}
			PackedRecord type = GetFieldType();
			MemberNode node = type == null ? null : SymbolLoader.CurrentBinary.GetMemberNode((int)type.GetEntry().ReadOffset());
			long size = node == null ? -1 : node.Size;
			if (size <= 0)
			{
				return Array.Empty<byte>();
			}
			return image.ReadBytesAt(image.ResolveRva(dataIndex), (int)size);
		}
	}
}
