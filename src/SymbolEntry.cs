/*
 * A code module of an IL2CPP binary (24.2 on): one per image, with its method pointers, invoker
 * indices, generic context ranges and entries. Name is read from ModuleName by the binary reader.
 */
public sealed class SymbolEntry
{
	public ulong ModuleName;
	public long MethodPointerCount;
	public ulong MethodPointers;
	[ScaleBounds(Minimum = 24.5f, Maximum = 24.5f)]
	[ScaleBounds(Minimum = 27.1f)]
	public long AdjustorThunkCount;
	[ScaleBounds(Minimum = 24.5f, Maximum = 24.5f)]
	[ScaleBounds(Minimum = 27.1f)]
	public ulong AdjustorThunks;
	public ulong InvokerIndices;
	public ulong ReversePInvokeWrapperCount;
	public ulong ReversePInvokeWrapperIndices;
	public long RgctxRangesCount;
	public ulong RgctxRanges;
	public long RgctxsCount;
	public ulong Rgctxs;
	public ulong DebuggerMetadata;
	[ScaleBounds(Minimum = 27f, Maximum = 27.2f)]
	public ulong CustomAttributeCacheGenerator;
	[ScaleBounds(Minimum = 27f)]
	public ulong ModuleInitializer;
	[ScaleBounds(Minimum = 27f)]
	public ulong StaticConstructorTypeIndices;
	[ScaleBounds(Minimum = 27f)]
	public ulong MetadataRegistration;
	[ScaleBounds(Minimum = 27f)]
	public ulong CodeRegistration;

	public string Name { get; set; }

	public override string ToString()
	{
		return Name;
	}
}
