/*
 * Sets up a MethodDebugSource: the provider whose reader it reads, the method's debug information
 * handle, and the item count it reports. Nothing is read until a list is asked for.
 */
using System.Reflection.Metadata;

public sealed partial class MethodDebugSource
{
	internal MethodDebugSource(PdbMetadataProvider provider, MethodDebugInformationHandle handle, int count)
	{
		this.provider = provider;
		this.count = count;
		this.debugInformation = new Lazy2<MethodDebugInformation>(() => LoadDebugInformation(handle));
		this.scopes = new Lazy2<ScopeBase[]>(() => LoadScopes(handle));
		this.sequencePoints = new Lazy2<SequenceEntry[]>(LoadSequencePoints);
	}
}
