/*
 * A MemberView whose Value reads through to its ArrayItemReader on every access, and whose
 * ToString joins the kind, slot name, member name and current value with separator strings from
 * ResourceStringTable.
 */
using System.Text;

public sealed class ElementBinding : MemberView
{
	private readonly ArrayItemReader target;

	internal ElementBinding(NodeTreeView script, SecondaryInstructionNode chunk, ArrayItemReader function)
		: base(script, chunk)
	{
		target = function;
	}

	public ArrayItemReader GetTarget()
	{
		return target;
	}

	public object? Value => GetTarget().Value;

	public override string ToString()
	{
		return new StringBuilder().Append(ResourceStringTable.GetString(105045972)).Append(GetKind()).Append(ResourceStringTable.GetString(104906812))
			.Append(GetSlot().Name)
			.Append(ResourceStringTable.GetString(105041300))
			.Append(Name)
			.Append(ResourceStringTable.GetString(105037185))
			.Append(Value)
			.ToString();
	}
}
