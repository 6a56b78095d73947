/*
 * Reads the binary's own tables once its two registration tables are found: method, generic
 * method and invoker pointers, field offset tables, the types, the type sizes, the method specs
 * and generic method instances, and from 24.2 one code module per image with its method pointers
 * and generic context entries. All addresses are virtual and go through ToFileOffset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public abstract partial class MetadataReader3
{
	private TypeSizeRecord[] typeSizes;

	public void ReadTables(ulong codeRegistrationAddress, ulong metadataRegistrationAddress)
	{
		codeRegistration = ReadObjectAt<CodeRegistrationData>(ToFileOffset(codeRegistrationAddress));
		metadataRegistration = ReadObjectAt<MetadataRegistrationData>(ToFileOffset(metadataRegistrationAddress));
		CodeRegistrationData code = codeRegistration;
		MetadataRegistrationData metadata = metadataRegistration;

		methodPointers = SymbolLoader.Threshold < 24.2f ? ReadPointers(code.MethodPointers, (long)code.MethodPointersCount) : Array.Empty<ulong>();
		genericMethodPointers = ReadPointers(code.GenericMethodPointers, (long)code.GenericMethodPointersCount);
		invokerPointers = ReadPointers(code.InvokerPointers, (long)code.InvokerPointersCount);
		fieldOffsets = ReadPointers(metadata.FieldOffsets, metadata.FieldOffsetsCount).Select(value => (long)value).ToArray();

		typeAddresses = ReadPointers(metadata.Types, metadata.TypesCount);
		records = new PackedRecord[typeAddresses.Length];
		for (int i = 0; i < typeAddresses.Length; i++)
		{
			if (!recordsByAddress.TryGetValue(typeAddresses[i], out PackedRecord record))
			{
				record = ReadObjectAt<PackedRecord>(ToFileOffset(typeAddresses[i]));
				record.Unpack();
				recordsByAddress[typeAddresses[i]] = record;
			}
			records[i] = record;
		}

		typeSizes = ReadPointers(metadata.TypeDefinitionsSizes, metadata.TypeDefinitionsSizesCount)
			.Select(address => address == 0uL ? null : ReadObjectAt<TypeSizeRecord>(ToFileOffset(address)))
			.ToArray();

		methodSpecs = ReadObjectsAt<MethodSpecEntry>(ToFileOffset(metadata.MethodSpecs), metadata.MethodSpecsCount);
		methodReferences = methodSpecs.Select(spec => new MemberReference2(spec)).ToArray();
		usages = ReadObjectsAt<UsageEntry>(ToFileOffset(metadata.GenericMethodTable), metadata.GenericMethodTableCount);
		foreach (UsageEntry usage in usages)
		{
			AddGenericMethod(usage.GenericMethodIndex, usage.MethodIndex, out GenericMethodEntry _);
		}

		Pointers = metadata.MetadataUsages == 0uL ? Array.Empty<ulong>() : ReadPointers(metadata.MetadataUsages, (long)metadata.MetadataUsagesCount);

		tokenPointers = new Dictionary<int, ulong>();
		if (SymbolLoader.Threshold >= 24.2f)
		{
			ReadModules(code);
		}
		else
		{
			symbols = Array.Empty<SymbolEntry>();
			slotRanges = Array.Empty<SlotRange[]>();
			slots = Array.Empty<SlotHandle[]>();
			moduleMethodPointers = Array.Empty<ulong[]>();
		}
	}

	/// <summary>
	/// Reads every code module, then lines their method pointers up with the metadata images by
	/// name, so moduleMethodPointers[i] belongs to image i (empty when no module has its name).
	/// </summary>
	private void ReadModules(CodeRegistrationData code)
	{
		ulong[] moduleAddresses = ReadPointers(code.CodeGenModules, (long)code.CodeGenModulesCount);
		symbols = new SymbolEntry[moduleAddresses.Length];
		slotRanges = new SlotRange[moduleAddresses.Length][];
		slots = new SlotHandle[moduleAddresses.Length][];
		for (int i = 0; i < moduleAddresses.Length; i++)
		{
			SymbolEntry module = ReadObjectAt<SymbolEntry>(ToFileOffset(moduleAddresses[i]));
			module.Name = ReadString(ToFileOffset(module.ModuleName));
			symbols[i] = module;
			slotRanges[i] = module.RgctxRanges == 0uL ? Array.Empty<SlotRange>() : ReadObjectsAt<SlotRange>(ToFileOffset(module.RgctxRanges), module.RgctxRangesCount);
			slots[i] = module.Rgctxs == 0uL ? Array.Empty<SlotHandle>() : ReadObjectsAt<SlotHandle>(ToFileOffset(module.Rgctxs), module.RgctxsCount);
		}

		PageWindow[] images = SymbolLoader.Layout.blocks;
		moduleMethodPointers = new ulong[images.Length][];
		for (int i = 0; i < images.Length; i++)
		{
			SymbolEntry module = FindSymbol(images[i].Name);
			moduleMethodPointers[i] = module == null ? Array.Empty<ulong>() : ReadPointers(module.MethodPointers, module.MethodPointerCount);
		}
	}

	/// <summary>
	/// Reads count pointer-sized values at a virtual address; address 0 or no count gives none.
	/// </summary>
	public ulong[] ReadPointers(ulong address, long count)
	{
		if (address == 0uL || count <= 0)
		{
			return Array.Empty<ulong>();
		}
		return ReadPointersAt(ToFileOffset(address), count);
	}

	/// <summary>
	/// Reads one pointer-sized value at a virtual address.
	/// </summary>
	public ulong ReadPointer(ulong address)
	{
		return ReadPointersAt(ToFileOffset(address), 1)[0];
	}

	/// <summary>
	/// The type definition at index in the loaded metadata.
	/// </summary>
	public MemberNode GetMemberNode(int index)
	{
		return SymbolLoader.Layout.sections[index];
	}

	/// <summary>
	/// The native size recorded for a type definition, or -1 when the binary has none for it.
	/// </summary>
	public long GetNativeSize(int typeIndex)
	{
		if (typeSizes == null || typeIndex < 0 || typeIndex >= typeSizes.Length || typeSizes[typeIndex] == null)
		{
			return -1L;
		}
		return typeSizes[typeIndex].NativeSize;
	}
}
