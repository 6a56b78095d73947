using System;
using System.Linq;
using System.Reflection;

public sealed class EventRecord
{
	public int NameIndex;

	public int MethodIndex;

	public int AddMethodIndex;

	public int RemoveMethodIndex;

	public int RaiseMethodIndex;

	[ScaleBounds(Maximum = 24f)]
	public int Size;

	public uint Attributes;

	[NonSerialized]
	private MemberNode eventInfo;

	public MemberNode ResolveEventInfo()
	{
		if (eventInfo != null)
		{
			return eventInfo;
		}
		if (SymbolLoader.Layout == null)
		{
			return null;
		}
		eventInfo = SymbolLoader.Layout.sections.FirstOrDefault(IsDeclaringNode);
		return eventInfo;
	}

	internal void SetEventInfo(MemberNode node)
	{
		eventInfo = node;
	}

	public string Name
	{
		get
		{
			if (SymbolLoader.Layout != null)
			{
				return SymbolLoader.Layout.GetName(NameIndex);
			}
			return null;
		}
	}

	public PackedRecord ResolveMethod()
	{
		MetadataReader3 reader = SymbolLoader.CurrentBinary;
		if (reader == null)
		{
			return null;
		}
		return reader.GetRecord(MethodIndex);
	}

	public TypeSignature ResolveEventType()
	{
		if (SymbolLoader.CurrentBinary != null)
		{
			return TypeSizeCalculator.ResolveSignature(ResolveMethod());
		}
		return null;
	}

	public global::System.Reflection.EventAttributes GetAttributes()
	{
		return (global::System.Reflection.EventAttributes)(int)ResolveMethod().GetPageIndex();
	}

	public MethodDefinition2 GetAddMethod()
	{
		return GetMethodAt(AddMethodIndex);
	}

	public MethodDefinition2 GetRemoveMethod()
	{
		return GetMethodAt(RemoveMethodIndex);
	}

	public MethodDefinition2 GetRaiseMethod()
	{
		return GetMethodAt(RaiseMethodIndex);
	}

	private MethodDefinition2 GetMethodAt(int offset)
	{
		if (SymbolLoader.Layout == null || offset < 0 || ResolveEventInfo() == null)
		{
			return null;
		}
		return SymbolLoader.Layout.entries[ResolveEventInfo().MethodStart + offset];
	}

	private bool IsDeclaringNode(MemberNode node)
	{
		return node.Events.Contains(this);
	}
}
