/// <summary>
/// A parameterized command whose descriptor is RuleRegistry.Command.readmem and whose Name is that
/// enum value's text.
/// </summary>
internal sealed class MemoryReadNode : ParameterizedCommand
{
	public MemoryReadNode()
	{
		GetOverloads().Add(new[] { new ArgumentConverter.ParameterSpec("address", ArgumentConverter.ParameterKind.Text), new ArgumentConverter.ParameterSpec("size", ArgumentConverter.ParameterKind.Integer) });
	}

	public override RuleRegistry.Command GetDescriptor()
	{
		return RuleRegistry.Command.readmem;
	}

	public override string Name => GetDescriptor().ToString();
}
