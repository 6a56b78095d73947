/// <summary>
/// A command node whose descriptor is label and whose Name is that descriptor's text.
/// </summary>
internal sealed class LabelNode : ParameterizedCommand
{
	public override RuleRegistry.Command GetDescriptor()
	{
		return RuleRegistry.Command.label;
	}

	public override string Name
	{
		get
		{
			return GetDescriptor().ToString();
		}
	}
}
