/// <summary>
/// A parameterized command whose descriptor is RuleRegistry.Command.readoffset and whose Name is
/// that enum value's text.
/// </summary>
internal sealed class OffsetReadNode : ParameterizedCommand
{
	public override RuleRegistry.Command GetDescriptor()
	{
		return RuleRegistry.Command.readoffset;
	}

	public override string Name => GetDescriptor().ToString();
}
