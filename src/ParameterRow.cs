/*
 * One parameter row of the global metadata: name, token and type. The helpers give the type from
 * the loaded binary, the parameter attributes kept in that type, and the default value.
 */
using System;

public sealed class ParameterRow
{
	public int NameIndex;
	public uint Token;
	[ScaleBounds(Maximum = 24f)]
	public int CustomAttributeIndex;
	public int TypeIndex;

	public string Name => SymbolLoader.Layout?.GetName(NameIndex);

	public PackedRecord ParameterType => SymbolLoader.CurrentBinary?.GetRecord(TypeIndex);

	/// <summary>
	/// The parameter attributes, which IL2CPP keeps in the low bits of the parameter's type.
	/// </summary>
	public uint Attributes => ParameterType?.GetPageIndex() ?? 0u;

	/// <summary>
	/// The default value stored for this parameter, or null when it has none.
	/// </summary>
	public object DefaultValue
	{
		get
		{
			ModuleImage image = SymbolLoader.Layout;
			if (image == null)
			{
				return null;
			}
			return image.FindFunction(Array.IndexOf(image.entryFlags, this))?.Value;
		}
	}
}
