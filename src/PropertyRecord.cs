/*
 * One property row of the global metadata: name, getter and setter (method offsets within the
 * declaring type's methods, -1 for none), attributes and token.
 */
using System.Linq;

public sealed class PropertyRecord
{
	public int NameIndex;
	public int GetterIndex;
	public int SetterIndex;
	public uint Attributes;
	[ScaleBounds(Maximum = 24f)]
	public int CustomAttributeIndex;
	public uint Token;

	[System.NonSerialized]
	private MemberNode declaringType;

	public string Name => SymbolLoader.Layout?.GetName(NameIndex);

	/// <summary>
	/// The type whose property range holds this row, found once and then kept.
	/// </summary>
	public MemberNode GetDeclaringType()
	{
		if (declaringType == null && SymbolLoader.Layout != null)
		{
			declaringType = SymbolLoader.Layout.sections.FirstOrDefault(node => node.Properties.Contains(this));
		}
		return declaringType;
	}

	public MethodDefinition2 GetGetter()
	{
		return GetMethodAt(GetterIndex);
	}

	public MethodDefinition2 GetSetter()
	{
		return GetMethodAt(SetterIndex);
	}

	private MethodDefinition2 GetMethodAt(int offset)
	{
		if (SymbolLoader.Layout == null || offset < 0 || GetDeclaringType() == null)
		{
			return null;
		}
		return SymbolLoader.Layout.entries[GetDeclaringType().MethodStart + offset];
	}
}
