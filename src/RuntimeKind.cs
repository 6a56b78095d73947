/*
 * The instruction set of a loaded binary.
 */
public enum RuntimeKind
{
	Unknown,
	X86,
	X64
}
