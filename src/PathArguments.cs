/// <summary>
/// Immutable set of memory operand parts: primary and secondary registers, a count, an offset, an
/// index, an optional flag and a tail register. Each constructor fills the parts it does not take
/// with fixed defaults. Primary and Secondary default to Register2.None, Count to 1, Offset to 0,
/// IsOptional to false and Tail to None.
/// </summary>
public readonly struct PathArguments
{
	public readonly Register2 Tail;
	public readonly Register2 Primary;
	public readonly Register2 Secondary;
	public readonly int Count;
	public readonly long Offset;
	public readonly int Index;
	public readonly bool IsOptional;

	/// <summary>
	/// Full form that stores every argument as given. The other constructors are shorthands that
	/// hard-code some of these fields.
	/// </summary>
	public PathArguments(Register2 primary, Register2 secondary, int count, long offset, int index, bool isOptional, Register2 tail)
	{
		Tail = tail;
		Primary = primary;
		Secondary = secondary;
		Count = count;
		Offset = offset;
		Index = index;
		IsOptional = isOptional;
	}

	public PathArguments(Register2 primary, Register2 secondary, int count, bool isOptional, Register2 tail)
	{
		Tail = tail;
		Primary = primary;
		Secondary = secondary;
		Count = count;
		Offset = 0L;
		Index = 0;
		IsOptional = isOptional;
	}

	/// <summary>
	/// With only a primary register, Secondary is forced to None and Count to 1. Offset and Index
	/// are taken from the arguments.
	/// </summary>
	public PathArguments(Register2 primary, long offset, int index, bool isOptional, Register2 tail)
	{
		Tail = tail;
		Primary = primary;
		Secondary = Register2.None;
		Count = 1;
		Offset = offset;
		Index = index;
		IsOptional = isOptional;
	}

	public PathArguments(Register2 secondary, int count, long offset, int index, bool isOptional, Register2 tail)
	{
		Tail = tail;
		Primary = Register2.None;
		Secondary = secondary;
		Count = count;
		Offset = offset;
		Index = index;
		IsOptional = isOptional;
	}

	/// <summary>
	/// This overload sets Index to 1, while the overloads that take an index default it to 0. For
	/// example, new PathArguments(r, 8L, false, t) gives Offset 8 and Index 1.
	/// </summary>
	public PathArguments(Register2 primary, long offset, bool isOptional, Register2 tail)
	{
		Tail = tail;
		Primary = primary;
		Secondary = Register2.None;
		Count = 1;
		Offset = offset;
		Index = 1;
		IsOptional = isOptional;
	}

	public PathArguments(Register2 primary, Register2 secondary, int count, long offset, int index)
	{
		Tail = Register2.None;
		Primary = primary;
		Secondary = secondary;
		Count = count;
		Offset = offset;
		Index = index;
		IsOptional = false;
	}

	public PathArguments(Register2 primary, Register2 secondary, int count)
	{
		Tail = Register2.None;
		Primary = primary;
		Secondary = secondary;
		Count = count;
		Offset = 0L;
		Index = 0;
		IsOptional = false;
	}

	/// <summary>
	/// Count is fixed at 1 here, while the three-argument overload passes any count through.
	/// </summary>
	public PathArguments(Register2 primary, Register2 secondary)
	{
		Tail = Register2.None;
		Primary = primary;
		Secondary = secondary;
		Count = 1;
		Offset = 0L;
		Index = 0;
		IsOptional = false;
	}

	public PathArguments(Register2 primary, long offset, int index)
	{
		Tail = Register2.None;
		Primary = primary;
		Secondary = Register2.None;
		Count = 1;
		Offset = offset;
		Index = index;
		IsOptional = false;
	}

	public PathArguments(Register2 secondary, int count, long offset, int index)
	{
		Tail = Register2.None;
		Primary = Register2.None;
		Secondary = secondary;
		Count = count;
		Offset = offset;
		Index = index;
		IsOptional = false;
	}

	/// <summary>
	/// Sets Index to 1, the same as the (primary, offset, isOptional, tail) overload.
	/// </summary>
	public PathArguments(Register2 primary, long offset)
	{
		Tail = Register2.None;
		Primary = primary;
		Secondary = Register2.None;
		Count = 1;
		Offset = offset;
		Index = 1;
		IsOptional = false;
	}

	/// <summary>
	/// Index is 0 here, so PathArguments(r) and PathArguments(r, 0L) differ: the first has Index 0,
	/// the second Index 1.
	/// </summary>
	public PathArguments(Register2 primary)
	{
		Tail = Register2.None;
		Primary = primary;
		Secondary = Register2.None;
		Count = 1;
		Offset = 0L;
		Index = 0;
		IsOptional = false;
	}
}
