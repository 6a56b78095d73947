/// <summary>
/// The condition a breakpoint hit has to meet: a register holding a given value.
/// </summary>
public readonly struct OperandLocation
{
	public OperandLocation(Register2 register, ulong value)
	{
		Register = register;
		Value = value;
	}

	public Register2 Register { get; }

	public ulong Value { get; }

	public override string ToString()
	{
		return Register + " == " + Value.ToString("X");
	}
}
