/// <summary>
/// The script engine's table of commands. Command names every command the auto-assembler script
/// knows; a ParameterizedCommand reports its own through GetDescriptor, and its Name is that
/// value's text, so the enum names are written exactly as they are in a script.
/// </summary>
internal sealed class RuleRegistry
{
	public enum Command
	{
		label,
		define,
		readmem,
		readoffset,
		reassemble,
		isvalidptr,
	}
}
