/*
 * A field of a built type with its offset in the native object, as AddFields collects them.
 * Descriptors sort by offset, and by name where offsets are equal.
 */
using System;
using Mono.Cecil;

public sealed class FieldDescriptor : IComparable<FieldDescriptor>, IComparable
{
	public string Name;

	public TypeReference FieldType;

	public ulong Offset;

	public bool IsStatic;

	public object Constant;

	public TypeDefinition DeclaringType;

	public FieldDefinition Definition;

	public int CompareTo(FieldDescriptor other)
	{
		if (other == null)
		{
			return 1;
		}
		int result = Offset.CompareTo(other.Offset);
		return result != 0 ? result : string.CompareOrdinal(Name, other.Name);
	}

	public int CompareTo(object obj)
	{
		return CompareTo(obj as FieldDescriptor);
	}

	public override string ToString()
	{
		return $"0x{Offset:X} {FieldType} {Name}";
	}
}
