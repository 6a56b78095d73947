/// <summary>
/// A parameterized command whose descriptor is RuleRegistry.Command.readmem and whose Name is that
/// enum value's text.
/// </summary>
internal sealed class MemoryReadNode : ParameterizedCommand
{
	public override RuleRegistry.Command GetDescriptor()
	{
		return RuleRegistry.Command.readmem;
	}

	public override string Name => GetDescriptor().ToString();
}
