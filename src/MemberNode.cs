/*
 * One type definition row of the IL2CPP global metadata, with the helpers that resolve its
 * indexes against SymbolLoader.Layout and SymbolLoader.CurrentBinary: name, namespace, nesting,
 * members (fields, methods, properties, events, nested types, interfaces), base type, layout
 * (packing and class size) and the image (page) the type belongs to. Public fields are the file
 * row, read in declaration order; versions that lack a field skip it through ScaleBounds.
 */
using System;
using System.Linq;

public sealed class MemberNode
{
	public int NameIndex;
	public int NamespaceIndex;
	[ScaleBounds(Maximum = 24f)]
	public int CustomAttributeIndex;
	public int ByValTypeIndex;
	[ScaleBounds(Maximum = 24.5f)]
	public int ByRefTypeIndex;
	public int DeclaringTypeIndex;
	public int ParentIndex;
	public int ElementTypeIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int RgctxStartIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int RgctxCount;
	public int GenericContainerIndex;
	public uint Flags;
	public int FieldStart;
	public int MethodStart;
	public int EventStart;
	public int PropertyStart;
	public int NestedTypesStart;
	public int InterfacesStart;
	public int VTableStart;
	public int InterfaceOffsetsStart;
	public ushort MethodCount;
	public ushort PropertyCount;
	public ushort FieldCount;
	public ushort EventCount;
	public ushort NestedTypeCount;
	public ushort VTableCount;
	public ushort InterfacesCount;
	public ushort InterfaceOffsetsCount;
	public uint Bitfield;
	public uint Token;

	[NonSerialized]
	private PageWindow page;

	[NonSerialized]
	private int typeIndex = -1;

	public string Name => SymbolLoader.Layout?.GetName(NameIndex);

	public string GetNamespace()
	{
		return SymbolLoader.Layout?.GetName(NamespaceIndex);
	}

	/// <summary>
	/// Written like a Cecil full name: a nested type is its declaring type's full name, '/' and its
	/// name; a top-level type is the namespace, '.' and the name, or just the name without a
	/// namespace.
	/// </summary>
	public string GetFullName()
	{
		if (DeclaringTypeIndex >= 0)
		{
			return SymbolLoader.CurrentBinary.GetMemberNode(DeclaringTypeIndex).GetFullName() + "/" + Name;
		}
		string ns = GetNamespace();
		return string.IsNullOrEmpty(ns) ? Name : ns + "." + Name;
	}

	public string GetDisplayName()
	{
		return GetFullName();
	}

	public override string ToString()
	{
		return GetFullName();
	}

	/// <summary>
	/// This row's index in the type definition table, found once and then kept.
	/// </summary>
	public int GetTypeIndex()
	{
		if (typeIndex < 0 && SymbolLoader.Layout != null)
		{
			typeIndex = Array.IndexOf(SymbolLoader.Layout.sections, this);
		}
		return typeIndex;
	}

	public PageWindow GetPage()
	{
		return page;
	}

	internal void AssignPage(PageWindow value)
	{
		page = value;
	}

	/// <summary>
	/// Bits 6 to 9 of the bit field hold a packing code: 0 is no packing, and code n from 1 to 8
	/// stands for 2^(n-1), so 4 gives 8.
	/// </summary>
	public int PackingSize
	{
		get
		{
			int code = (int)(Bitfield >> 6 & 0xFu);
			return code == 0 ? 0 : 1 << (code - 1);
		}
	}

	public bool IsPackingSizeDefault()
	{
		return (Bitfield >> 10 & 1u) != 0;
	}

	public bool IsClassSizeDefault()
	{
		return (Bitfield >> 11 & 1u) != 0;
	}

	/// <summary>
	/// The native size the binary records for this type, or -1 when it has none or no binary is
	/// loaded.
	/// </summary>
	public long Size => SymbolLoader.CurrentBinary?.GetNativeSize(GetTypeIndex()) ?? -1L;

	public PackedRecord GetBaseType()
	{
		if (ParentIndex < 0 || SymbolLoader.CurrentBinary == null)
		{
			return null;
		}
		return SymbolLoader.CurrentBinary.GetRecord(ParentIndex);
	}

	public FieldRecord[] Fields => Slice(SymbolLoader.Layout?.symbolRefs, FieldStart, FieldCount);

	public MethodDefinition2[] Methods => Slice(SymbolLoader.Layout?.entries, MethodStart, MethodCount);

	public PropertyRecord[] Properties => Slice(SymbolLoader.Layout?.methodDefs, PropertyStart, PropertyCount);

	public EventRecord[] Events => Slice(SymbolLoader.Layout?.properties, EventStart, EventCount);

	public MemberNode[] NestedTypes
	{
		get
		{
			ModuleImage image = SymbolLoader.Layout;
			if (image == null || NestedTypesStart < 0)
			{
				return Array.Empty<MemberNode>();
			}
			return image.endIndices.Skip(NestedTypesStart).Take(NestedTypeCount).Select(index => image.sections[index]).ToArray();
		}
	}

	public PackedRecord[] Interfaces
	{
		get
		{
			ModuleImage image = SymbolLoader.Layout;
			if (image == null || SymbolLoader.CurrentBinary == null || InterfacesStart < 0)
			{
				return Array.Empty<PackedRecord>();
			}
			return image.startIndices.Skip(InterfacesStart).Take(InterfacesCount).Select(SymbolLoader.CurrentBinary.GetRecord).ToArray();
		}
	}

	private static T[] Slice<T>(T[] table, int start, int count)
	{
		if (table == null || start < 0)
		{
			return Array.Empty<T>();
		}
		return table.Skip(start).Take(count).ToArray();
	}
}
