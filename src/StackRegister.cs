/// <summary>
/// Which stack view of a trace entry is shown: the values around RBP (the default) or those above
/// RSP.
/// </summary>
public enum StackRegister
{
	Rbp,
	Rsp,
}
