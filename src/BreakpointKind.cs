/// <summary>
/// What a breakpoint reacts to, as the R/W field of DR7 encodes it: running the instruction at the
/// address, writing to it, or reading or writing it.
/// </summary>
public enum BreakpointKind
{
	Execute = 0,
	Write = 1,
	ReadWrite = 3,
}
