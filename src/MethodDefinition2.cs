/*
 * One method row of the IL2CPP global metadata, with helpers that resolve it against the loaded
 * metadata and binary: name, return type, parameters, generic container, its index in the method
 * table, its native address and a readable signature. Public fields are the file row in order.
 */
using System;
using System.Linq;

public sealed class MethodDefinition2
{
	public int NameIndex;
	public int DeclaringType;
	public int ReturnType;
	public int ParameterStart;
	[ScaleBounds(Maximum = 24f)]
	public int CustomAttributeIndex;
	public int GenericContainerIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int MethodIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int InvokerIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int DelegateWrapperIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int RgctxStartIndex;
	[ScaleBounds(Maximum = 24.1f)]
	public int RgctxCount;
	public uint Token;
	public ushort AttributeFlags;
	public ushort ImplementationFlags;
	/// <summary>
	/// The virtual table slot; 65535 means the method has none.
	/// </summary>
	public ushort SemanticsFlags;
	public ushort ParameterCount;

	[NonSerialized]
	private int index = -1;

	public string Name => SymbolLoader.Layout?.GetName(NameIndex);

	public MemberNode GetDeclaringType()
	{
		return SymbolLoader.CurrentBinary?.GetMemberNode(DeclaringType);
	}

	/// <summary>
	/// The return type.
	/// </summary>
	public PackedRecord GetMethod()
	{
		return SymbolLoader.CurrentBinary?.GetRecord(ReturnType);
	}

	/// <summary>
	/// This row's index in the metadata method table (the key methods are filed under), found once
	/// and then kept; -1 when no metadata is loaded.
	/// </summary>
	public int ComputeSize()
	{
		if (index < 0 && SymbolLoader.Layout != null)
		{
			index = Array.IndexOf(SymbolLoader.Layout.entries, this);
		}
		return index;
	}

	public ParameterRow[] ParameterInfos
	{
		get
		{
			ModuleImage image = SymbolLoader.Layout;
			if (image == null || ParameterStart < 0)
			{
				return Array.Empty<ParameterRow>();
			}
			return image.entryFlags.Skip(ParameterStart).Take(ParameterCount).ToArray();
		}
	}

	/// <summary>
	/// The generic container of a generic method, or null.
	/// </summary>
	public TileRange GetMemberRow()
	{
		if (GenericContainerIndex < 0 || SymbolLoader.Layout == null)
		{
			return null;
		}
		return SymbolLoader.Layout.parameters[GenericContainerIndex];
	}

	/// <summary>
	/// The native code address of the method body, or 0 when the binary has none. From 24.2 the
	/// binary keeps one pointer table per image, so the image of the declaring type is passed along.
	/// </summary>
	public ulong GetAddress()
	{
		MetadataReader3 binary = SymbolLoader.CurrentBinary;
		ModuleImage image = SymbolLoader.Layout;
		if (binary == null || image == null)
		{
			return 0uL;
		}
		int moduleIndex = -1;
		PageWindow page = GetDeclaringType()?.GetPage();
		if (page != null)
		{
			moduleIndex = Array.IndexOf(image.blocks, page);
		}
		try
		{
			return binary.GetMethodPointer(MethodIndex, ComputeSize(), moduleIndex, Token);
		}
		catch (Exception)
		{
			return 0uL;
		}
	}

	/// <summary>
	/// Return type, declaring type and name, and the parameter types and names, for log messages.
	/// </summary>
	public string GetSignatureText()
	{
		string returnType = TypeSizeCalculator.ResolveSignature(GetMethod())?.ToString();
		string parameters = string.Join(", ", ParameterInfos.Select(parameter => TypeSizeCalculator.ResolveSignature(parameter.ParameterType) + " " + parameter.Name));
		return returnType + " " + GetDeclaringType()?.GetFullName() + "::" + Name + "(" + parameters + ")";
	}

	public override string ToString()
	{
		return GetSignatureText();
	}
}
