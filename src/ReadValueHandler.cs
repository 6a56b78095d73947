/// <summary>
/// Callback that reads size bytes at offset within a register and returns them widened to 64 bits.
/// </summary>
public delegate ulong ReadValueHandler(Register2 register, int offset, int size);
