/// <summary>
/// How many bytes from the address a breakpoint watches (the LEN field of DR7 allows 1, 2, 4 and
/// 8); the value is the byte count.
/// </summary>
public enum BreakpointAccess
{
	Byte = 1,
	Word = 2,
	Dword = 4,
	Qword = 8,
}
