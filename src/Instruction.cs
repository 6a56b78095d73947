/*
 * Decodes x86 machine code one instruction at a time from a byte view. The address starts where
 * SetAddress puts it and moves past each decoded instruction, so a caller decodes until the
 * address reaches the end of its bytes. It is a thin wrapper over the x86 library's decoder.
 */
public sealed class Instruction
{
	private readonly Iced.Intel.Decoder decoder;

	private Instruction(Iced.Intel.Decoder decoder)
	{
		this.decoder = decoder;
	}

	/// <summary>
	/// bitness is 16, 32 or 64.
	/// </summary>
	public static Instruction Create(int bitness, ByteArrayView view, EmitFlags options)
	{
		return new Instruction(Iced.Intel.Decoder.Create(bitness, view, options));
	}

	public void SetAddress(ulong address)
	{
		decoder.IP = address;
	}

	public ulong GetAddress()
	{
		return decoder.IP;
	}

	public void Decode(out CodeWriter2 instruction)
	{
		decoder.Decode(out instruction);
	}
}
