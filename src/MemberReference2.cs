/*
 * A method spec resolved against the loaded metadata: the method definition it instantiates and
 * the index of that method's declaring type.
 */
public sealed class MemberReference2
{
	public readonly MethodSpecEntry Spec;

	public readonly MethodDefinition2 Method;

	public readonly int TypeIndex;

	public MemberReference2(MethodSpecEntry spec)
	{
		Spec = spec;
		Method = SymbolLoader.Layout.entries[spec.MethodDefinitionIndex];
		TypeIndex = Method.DeclaringType;
	}

	public override string ToString()
	{
		return Method.GetDeclaringType()?.GetFullName() + "::" + Method.Name;
	}
}
