/// <summary>
/// A command node whose descriptor is label and whose Name is that descriptor's text.
/// </summary>
internal sealed class LabelNode : ParameterizedCommand
{
	public LabelNode()
	{
		GetOverloads().Add(new[] { new ArgumentConverter.ParameterSpec("name", ArgumentConverter.ParameterKind.Name) });
	}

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
