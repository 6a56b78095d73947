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

/// <summary>
/// Exposes one method's debug information, local scopes and sequence points from the provider's
/// reader; each is computed on first access through Lazy2 and then reused.
/// </summary>
public sealed partial class MethodDebugSource : IItemSource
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
