using System;
using System.ComponentModel;
using System.Text;

[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct PathStyle : IEquatable<PathStyle>
{
	public readonly Register2 Register;

	internal readonly HandleFlags Flags;

	internal PathStyle(Register2 register)
	{
		if (!RegisterTable.IsRangeFour(register))
		{
			throw new ArgumentException(ResourceStringTable.GetString(105054719) + register + ResourceStringTable.GetString(105054575), ResourceStringTable.GetString(105054348));
		}
		Register = register;
		Flags = default;
	}

	internal PathStyle(Register2 register, HandleFlags flags)
	{
		Register = register;
		Flags = flags;
	}

	public PathStyle WithMode64()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)64));
	}

	public PathStyle WithMode128()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)128));
	}

	public PathStyle WithMode192()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)192));
	}

	public PathStyle WithMode256()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)256));
	}

	public PathStyle WithMode320()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)320));
	}

	public PathStyle WithMode384()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)384));
	}

	public PathStyle WithMode448()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-449)) | (HandleFlags)448));
	}

	public PathStyle WithFlag2()
	{
		return new PathStyle(Register, Flags | (HandleFlags)2);
	}

	public PathStyle WithFlag4()
	{
		return new PathStyle(Register, Flags | (HandleFlags)4);
	}

	public PathStyle WithFlag8()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-57)) | (HandleFlags)8));
	}

	public PathStyle WithFlag16()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-57)) | (HandleFlags)16));
	}

	public PathStyle WithFlag24()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-57)) | (HandleFlags)24));
	}

	public PathStyle WithFlag32()
	{
		return new PathStyle(Register, (HandleFlags)((Flags & (HandleFlags)(-57)) | (HandleFlags)32));
	}

	public static implicit operator Register2(PathStyle style)
	{
		return style.Register;
	}

	public static OperandRef operator +(PathStyle left, PathStyle right)
	{
		return new OperandRef(default(AddressSize), default(Register2), (Register2)left, (Register2)right, 1, 0L, default(HandleFlags));
	}

	public static OperandRef operator +(PathStyle left, MemoryRegion right)
	{
		return new OperandRef(default(AddressSize), default(Register2), (Register2)left, (Register2)right, 1, 0L, default(HandleFlags));
	}

	public static OperandRef operator +(PathStyle left, OperandSpec right)
	{
		return new OperandRef(default(AddressSize), default(Register2), (Register2)left, (Register2)right, 1, 0L, default(HandleFlags));
	}

	public static OperandRef operator +(PathStyle left, StateFlags right)
	{
		return new OperandRef(default(AddressSize), default(Register2), (Register2)left, (Register2)right, 1, 0L, default(HandleFlags));
	}

	public static OperandRef operator +(PathStyle left, int displacement)
	{
		return new OperandRef(default(AddressSize), default(Register2), (Register2)left, default(Register2), 1, displacement, default(HandleFlags));
	}

	public static OperandRef operator -(PathStyle left, int displacement)
	{
		return new OperandRef(default(AddressSize), default(Register2), (Register2)left, default(Register2), 1, -displacement, default(HandleFlags));
	}

	public static OperandRef operator *(PathStyle left, int scale)
	{
		return new OperandRef(default(AddressSize), default(Register2), default(Register2), (Register2)left, scale, 0L, default(HandleFlags));
	}

	public bool Equals(PathStyle other)
	{
		return Register == other.Register && Flags == other.Flags;
	}

	public override int GetHashCode()
	{
		return ((int)Register * 397) ^ (int)Flags;
	}

	public override bool Equals(object? obj)
	{
		if (obj is PathStyle other)
		{
			return Equals(other);
		}
		return false;
	}

	public static bool operator ==(PathStyle left, PathStyle right)
	{
		return left.Equals(right);
	}

	public static bool operator !=(PathStyle left, PathStyle right)
	{
		return !left.Equals(right);
	}
}
