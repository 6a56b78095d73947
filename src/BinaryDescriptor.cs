/// <summary>
/// One source line of a script as the assembler keeps it; Name is the line's text.
/// </summary>
internal sealed class BinaryDescriptor
{
	public string Name { get; set; }
}
