/*
 * One local scope of a method's portable-PDB debug information: the source it belongs to, its
 * handle, and the scope it stands in (null for a method's own scopes).
 */
using System.Reflection.Metadata;

public sealed class ModuleContext : ScopeBase
{
	private readonly MethodDebugSource source;
	private readonly LocalScopeHandle handle;
	private readonly ModuleContext parent;

	internal ModuleContext(MethodDebugSource source, LocalScopeHandle handle, ModuleContext parent)
	{
		this.source = source;
		this.handle = handle;
		this.parent = parent;
	}
}
