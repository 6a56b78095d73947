/*
 * Turns a type record of the loaded binary into a TypeSignature: a type definition, a generic
 * instance with its argument signatures, an array or pointer around its element, a generic
 * parameter by name, or a built-in type by its System type definition.
 */
using System;
using System.Linq;

public static partial class TypeSizeCalculator
{
	public static TypeSignature ResolveSignature(PackedRecord record)
	{
		if (record == null)
		{
			return null;
		}
		MetadataReader3 binary = SymbolLoader.CurrentBinary;
		ModuleImage image = SymbolLoader.Layout;
		ulong data = record.GetEntry().ReadOffset();
		switch (record.GetKind())
		{
			case PageKind.Class:
			case PageKind.ValueType:
				// The data is the type definition index.
				return CreateDescriptorNode(binary.GetMemberNode((int)data));
			case PageKind.GenericInst:
				return ResolveGenericInstance(binary, data);
			case PageKind.Var:
			case PageKind.MVar:
				// The data is the generic parameter index.
				return new TypeSignature
				{
					SimpleName = image.GetName(image.constants[(int)data].NameIndex),
					Arguments = new TypeSignature[0]
				};
			case PageKind.SzArray:
				return new TypeSignature
				{
					IsModified = true,
					InnerType = ResolveSignature(binary.GetRecordByAddress(data)),
					ModifierKind = 1,
					Arguments = new TypeSignature[0]
				};
			case PageKind.Array:
			{
				// An array type record: the element type pointer, then the rank byte.
				ulong elementAddress = binary.ReadPointer(data);
				int pointerSize = binary.useSmallIntegers ? 4 : 8;
				byte rank = binary.ReadBytesAt(binary.ToFileOffset(data + (ulong)pointerSize), 1)[0];
				return new TypeSignature
				{
					IsModified = true,
					InnerType = ResolveSignature(binary.GetRecordByAddress(elementAddress)),
					ModifierKind = rank,
					Arguments = new TypeSignature[0]
				};
			}
			case PageKind.Ptr:
			{
				TypeSignature element = ResolveSignature(binary.GetRecordByAddress(data));
				element.HasSuffix = true;
				return element;
			}
			default:
				return ResolveBuiltIn(image, record.GetKind());
		}
	}

	/// <summary>
	/// A generic class record holds the generic type (its definition index up to 24.5, a pointer
	/// to its type record from 27 on) and then the class instance pointer, whose record is the
	/// argument count and a pointer to the argument type pointers.
	/// </summary>
	private static TypeSignature ResolveGenericInstance(MetadataReader3 binary, ulong address)
	{
		int pointerSize = binary.useSmallIntegers ? 4 : 8;
		ulong typeValue = binary.ReadPointer(address);
		MemberNode definition;
		if (SymbolLoader.Threshold < 27f)
		{
			definition = binary.GetMemberNode((int)typeValue);
		}
		else
		{
			definition = binary.GetMemberNode((int)binary.GetRecordByAddress(typeValue).GetEntry().ReadOffset());
		}
		ulong classInstance = binary.ReadPointer(address + (ulong)pointerSize);
		ulong[] instance = binary.ReadPointersAt(binary.ToFileOffset(classInstance), 2);
		ulong[] argumentAddresses = binary.ReadPointers(instance[1], (long)instance[0]);
		return new TypeSignature
		{
			BaseType = definition,
			HasBaseType = true,
			HasArgumentList = true,
			Arguments = argumentAddresses.Select(argument => ResolveSignature(binary.GetRecordByAddress(argument))).ToArray()
		};
	}

	/// <summary>
	/// Built-in element types map to the full names in elementTypeNames; the type definition with
	/// that full name is used when the metadata has one, else a signature with just the name.
	/// </summary>
	private static TypeSignature ResolveBuiltIn(ModuleImage image, PageKind kind)
	{
		if (!elementTypeNames.TryGetValue((int)kind, out string name))
		{
			return new TypeSignature { SimpleName = kind.ToString(), Arguments = new TypeSignature[0] };
		}
		MemberNode node = image.sections.FirstOrDefault(section => section.GetFullName() == name);
		if (node != null)
		{
			return CreateDescriptorNode(node);
		}
		return new TypeSignature { SimpleName = name, Arguments = new TypeSignature[0] };
	}
}
