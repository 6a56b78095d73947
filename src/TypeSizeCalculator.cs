/*
 * Decodes byte ranges into instruction lists, builds display names for metadata members with their
 * generic parameter names, and estimates the byte size of reflected types. Primitive sizes come
 * from a name-to-size table. Other types get the sum of their matching public fields, and fields
 * can be filtered by per-field bounds compared against SymbolLoader.Threshold. Attribute lookups
 * for that filter are memoized in a shared dictionary that ClearFieldAttributeCache empties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App;

public static partial class TypeSizeCalculator
{
	private static readonly Dictionary<int, string> elementTypeNames = new Dictionary<int, string>
	{
		{ 1, ResourceStringTable.GetString(104912469) },
		{ 2, ResourceStringTable.GetString(105076583) },
		{ 3, ResourceStringTable.GetString(104912480) },
		{ 4, ResourceStringTable.GetString(104912495) },
		{ 5, ResourceStringTable.GetString(105062700) },
		{ 6, ResourceStringTable.GetString(105062824) },
		{ 7, ResourceStringTable.GetString(104912507) },
		{ 8, ResourceStringTable.GetString(105076569) },
		{ 9, ResourceStringTable.GetString(105076594) },
		{ 10, ResourceStringTable.GetString(105076533) },
		{ 11, ResourceStringTable.GetString(105076601) },
		{ 12, ResourceStringTable.GetString(105076544) },
		{ 13, ResourceStringTable.GetString(105076556) },
		{ 14, ResourceStringTable.GetString(105076520) },
		{ 22, ResourceStringTable.GetString(104911236) },
		{ 24, ResourceStringTable.GetString(105075735) },
		{ 25, ResourceStringTable.GetString(105075744) },
		{ 28, ResourceStringTable.GetString(104911257) }
	};

	/// <summary>
	/// Keyed by Type.Name, in groups of three names per size. GetTypeSize indexes it directly, so a
	/// primitive whose name is absent throws KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<string, ulong> primitiveSizes = new Dictionary<string, ulong>
	{
		{
			ResourceStringTable.GetString(105089979), 1uL
		},
		{
			ResourceStringTable.GetString(105099966), 1uL
		},
		{
			ResourceStringTable.GetString(105075844), 1uL
		},
		{
			ResourceStringTable.GetString(105102383), 2uL
		},
		{
			ResourceStringTable.GetString(105097168), 2uL
		},
		{
			ResourceStringTable.GetString(105076089), 2uL
		},
		{
			ResourceStringTable.GetString(105102411), 4uL
		},
		{
			ResourceStringTable.GetString(105097181), 4uL
		},
		{
			ResourceStringTable.GetString(105075862), 4uL
		},
		{
			ResourceStringTable.GetString(105102439), 8uL
		},
		{
			ResourceStringTable.GetString(105097198), 8uL
		},
		{
			ResourceStringTable.GetString(105087182), 8uL
		}
	};

	/// <summary>
	/// Memoizes each field's ScaleBoundsAttribute array, including empty arrays, so reflection runs
	/// once per FieldInfo until ClearFieldAttributeCache is called.
	/// </summary>
	private static Dictionary<FieldInfo, ScaleBoundsAttribute[]> fieldAttributeCache = new Dictionary<FieldInfo, ScaleBoundsAttribute[]>();

	internal static void ClearFieldAttributeCache()
	{
		fieldAttributeCache.Clear();
	}

	public static RefList DeserializeObject(bool is32Bit, List<byte> list, ulong address)
	{
		return DeserializeObject(is32Bit, list.ToArray(), address);
	}

	public static RefList DeserializeObject(bool is32Bit, byte[] bytes, ulong address)
	{
		ByteArrayView view = new ByteArrayView(bytes);
		Instruction instruction = Instruction.Create(is32Bit ? 32 : 64, view, EmitFlags.None);
		instruction.SetAddress(address);
		RefList refList = new RefList();
		// The loop relies on Decode advancing the instruction's address. For example, 10 bytes at
		// 0x1000 give an end of 0x100A, and decoding continues while the address is below it, with
		// each instruction written into a fresh slot from AddRef.
		ulong end = instruction.GetAddress() + (uint)bytes.Length;
		while (instruction.GetAddress() < end)
		{
			instruction.Decode(out refList.AddRef());
		}
		return refList;
	}

	internal static string FormatSignature(ModuleImage image, MetadataReader3 reader, MemberNode node, bool first)
	{
		string text = string.Empty;
		// Only the outermost call adds the namespace. Recursive calls for declaring types pass
		// first: false, so enclosing type names are chained with the separator without repeating
		// the namespace.
		if (first)
		{
			text = node.GetNamespace();
			if (!(text == string.Empty))
			{
				text += ResourceStringTable.GetString(105045964);
			}
		}
		if (node.DeclaringTypeIndex != -1)
		{
			text = text + FormatSignature(image, reader, reader.GetMemberNode(node.DeclaringTypeIndex), first: false) + ResourceStringTable.GetString(105045964);
		}
		text += image.GetName(node.NameIndex);
		List<string> list = new List<string>();
		if (node.GenericContainerIndex >= 0)
		{
			TileRange range = image.parameters[node.GenericContainerIndex];
			for (int i = 0; i < range.Count; i++)
			{
				int index = range.StartIndex + i;
				ArchiveEntry entry = image.constants[index];
				list.Add(image.GetName(entry.NameIndex));
			}
			// The resource text followed by the parameter count is removed from the whole
			// accumulated text. The parameter names, joined by a separator, are then appended
			// between opening and closing texts; with two parameters named A and B, the count-2
			// marker is removed and A and B are listed.
			string newValue = $"{ResourceStringTable.GetString(105075097)}{range.Count}";
			text = text.Replace(newValue, string.Empty);
			text = text + ResourceStringTable.GetString(105095329) + string.Join(ResourceStringTable.GetString(105045959), list) + ResourceStringTable.GetString(105038914);
		}
		return text;
	}

	public static TypeSignature CreateDescriptorNode(MemberNode node)
	{
		// Marks the node as a definition with an empty, non-null argument array and no argument
		// list.
		return new TypeSignature
		{
			BaseType = node,
			Arguments = new TypeSignature[0],
			HasBaseType = true,
			HasArgumentList = false
		};
	}

	/// <summary>
	/// Primitives use primitiveSizes. Other types sum their public fields, skipping fields that
	/// ShouldSerializeField rejects unless includeAll is set.
	/// </summary>
	public static int GetTypeSize(Type type, bool includeAll, bool usePointerSize)
	{
		if (type.IsPrimitive)
		{
			return (int)primitiveSizes[type.Name];
		}
		// Fields matching the 8-byte names count as 4 bytes only when both usePointerSize and the
		// current binary's useSmallIntegers hold.
		bool flag = usePointerSize && SymbolLoader.CurrentBinary.useSmallIntegers;
		int num = 0;
		FieldInfo[] fields = type.GetFields();
		foreach (FieldInfo fieldInfo in fields)
		{
			if (!includeAll && !ShouldSerializeField(fieldInfo))
			{
				continue;
			}
			string text = fieldInfo.FieldType.Name;
			if (text == null)
			{
				continue;
			}
			// Field type names are compared with names from the 8, 4, 2 and 1 byte groups of
			// primitiveSizes, and any other type, including nested structs, adds nothing. For
			// example, fields with an 8-byte, a 4-byte and a 1-byte name total 13, or 9 when flag
			// is set.
			if (text == ResourceStringTable.GetString(105102439) || text == ResourceStringTable.GetString(105097198))
			{
				num += flag ? 4 : 8;
			}
			else if (text == ResourceStringTable.GetString(105102411) || text == ResourceStringTable.GetString(105097181))
			{
				num += 4;
			}
			else if (text == ResourceStringTable.GetString(105102383) || text == ResourceStringTable.GetString(105097168))
			{
				num += 2;
			}
			else if (text == ResourceStringTable.GetString(105089979) || text == ResourceStringTable.GetString(105099966))
			{
				num++;
			}
		}
		return num;
	}

	internal static bool ShouldSerializeField(FieldInfo _field)
	{
		if (!fieldAttributeCache.TryGetValue(_field, out var value))
		{
			value = Attribute.GetCustomAttributes(_field, typeof(ScaleBoundsAttribute)).Cast<ScaleBoundsAttribute>().ToArray();
			fieldAttributeCache[_field] = value;
		}
		// A field with no bounds attributes is always included; otherwise it is included when
		// Threshold lies inside any attribute's inclusive range. For example, bounds 2 to 5 admit
		// thresholds 2 and 5 but not 6. Threshold is read on every call, so changing it takes
		// effect without clearing the cache.
		if (value.Length != 0)
		{
			return value.Any((ScaleBoundsAttribute x) => SymbolLoader.Threshold >= x.Minimum && SymbolLoader.Threshold <= x.Maximum);
		}
		return true;
	}

	internal static void InitializeBindings()
	{
		// Every node in each page's PageItems is pointed back at that page, and a node listed in
		// several pages keeps the last one.
		foreach (PageWindow page in SymbolLoader.Layout.blocks)
		{
			foreach (MemberNode node in page.PageItems)
			{
				node.AssignPage(page);
			}
		}
	}
}
