/*
 * Reads records and tables from a compiled binary's metadata and maps indices, tokens and symbol
 * names to addresses, field offsets and slot ranges. MetadataReader3 holds the loaded tables and
 * leaves address translation to subclasses through its abstract members. Its lookups branch on
 * SymbolLoader.Threshold to pick a table layout, and LocateRegistrations falls back to console
 * input when scanning finds nothing. Around it sit a link record read from a stream, a lazily
 * loaded view of one method's debug scopes and sequence points, a Freezable-based trigger action
 * that attaches to one object, and an extension that closes native handles. The TRACE define keeps
 * this file's Trace.TraceError call compiled in.
 */
#define TRACE
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection.Metadata;
using System.Security;
using System.Windows;
using System.Windows.Controls.Primitives;

public sealed class ChainLinkD : ContentOwner
{
	private PackedHeader header;

	private PrimitiveType firstType;

	private PrimitiveType secondType;

	private ulong firstValue;

	private ulong secondValue;

	/// <summary>
	/// Record kinds this link type is read for, ChainLink and ChainLinkD, set once in the static
	/// constructor.
	/// </summary>
	public static readonly RecordKind2[] SupportedKinds;

	public PackedHeader GetHeader()
	{
		return this.header;
	}

	private void SetHeader(PackedHeader value)
	{
		this.header = value;
	}

	public PrimitiveType GetFirstType()
	{
		return this.firstType;
	}

	private void SetFirstType(PrimitiveType value)
	{
		this.firstType = value;
	}

	public PrimitiveType GetSecondType()
	{
		return this.secondType;
	}

	private void SetSecondType(PrimitiveType value)
	{
		this.secondType = value;
	}

	public ulong GetFirstValue()
	{
		return this.firstValue;
	}

	private void SetFirstValue(ulong value)
	{
		this.firstValue = value;
	}

	public ulong GetSecondValue()
	{
		return this.secondValue;
	}

	private void SetSecondValue(ulong value)
	{
		this.secondValue = value;
	}

	/// <summary>
	/// Reads the header, two type tokens and two variants in this fixed order, so the stream must
	/// sit at the header and swapping any read would misassign every later field. Each variant goes
	/// through Convert.ToUInt64, which throws on a value it cannot represent, such as a negative
	/// number.
	/// </summary>
	public static ChainLinkD Read(IBinaryStream stream, RecordKind2 kind)
	{
		ChainLinkD link = new ChainLinkD();
		link.SetContent(kind);
		link.SetHeader(PackedHeader.FromSource(stream));
		link.SetFirstType(PrimitiveType.FromToken(stream));
		link.SetSecondType(PrimitiveType.FromToken(stream));
		link.SetFirstValue(Convert.ToUInt64(ReaderExtensions.ReadVariant(stream)));
		link.SetSecondValue(Convert.ToUInt64(ReaderExtensions.ReadVariant(stream)));
		return link;
	}

	static ChainLinkD()
	{
		SupportedKinds = new RecordKind2[2]
		{
			RecordKind2.ChainLink,
			RecordKind2.ChainLinkD
		};
	}
}
/// <summary>
/// Exposes one method's debug information, local scopes and sequence points from the provider's
/// reader; each is computed on first access through Lazy2 and then reused.
/// </summary>
public sealed class MethodDebugSource : IItemSource
{
	private Lazy2<MethodDebugInformation> debugInformation;

	private Lazy2<ScopeBase[]> scopes;

	private Lazy2<SequenceEntry[]> sequencePoints;

	private readonly PdbMetadataProvider provider;

	private readonly int count;

	public PdbMetadataProvider GetProvider()
	{
		return this.provider;
	}

	public MethodDebugInformation GetDebugInformation()
	{
		return this.debugInformation.Value;
	}

	public int GetCount()
	{
		return this.count;
	}

	public IReadOnlyList<ScopeBase> GetEntries()
	{
		return this.scopes.Value;
	}

	public IReadOnlyList<SequenceEntry> GetAttributes()
	{
		return this.sequencePoints.Value;
	}

	private MethodDebugInformation LoadDebugInformation(MethodDebugInformationHandle handle)
	{
		return provider.GetReader().GetMethodDebugInformation(handle);
	}

	private ScopeBase[] LoadScopes(MethodDebugInformationHandle handle)
	{
		// Wraps each local scope handle in a ModuleContext owned by this source, in the reader's
		// order; sizing the array from Count means it is filled exactly.
		LocalScopeHandleCollection localScopes = provider.GetReader().GetLocalScopes(handle);
		ScopeBase[] array = new ScopeBase[localScopes.Count];
		int index = 0;
		foreach (LocalScopeHandle item in localScopes)
		{
			array[index++] = new ModuleContext(this, item, null);
		}
		return array;
	}

	private SequenceEntry[] LoadSequencePoints()
	{
		// Maps every sequence point to a SourceLocation and keeps only results that are
		// SequenceEntry instances, so the list can be shorter than the point count.
		return GetDebugInformation().GetSequencePoints().Select(CreateLocation).OfType<SequenceEntry>().ToArray();
	}

	private SourceLocation CreateLocation(SequencePoint point)
	{
		return new SourceLocation(this, point);
	}
}
internal sealed class ModeSpec : ExpressionBase
{
	public override void Write(CodeWriter writer, in CodeWriter2 context, int indent)
	{
		// Passes the context by reference rather than copying it, and the indent unchanged.
		writer.WriteModeSpec(in context, indent);
	}
}
