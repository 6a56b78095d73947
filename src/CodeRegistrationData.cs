/*
 * The code registration table of an IL2CPP binary: counts and pointers of the method, generic
 * method and invoker pointer arrays and, from 24.2, of the per-image code modules. long and ulong
 * fields are pointer-sized (4 bytes in a 32-bit binary).
 */
public sealed class CodeRegistrationData
{
	[ScaleBounds(Maximum = 24.1f)]
	public ulong MethodPointersCount;
	[ScaleBounds(Maximum = 24.1f)]
	public ulong MethodPointers;
	public ulong ReversePInvokeWrapperCount;
	public ulong ReversePInvokeWrappers;
	public ulong GenericMethodPointersCount;
	public ulong GenericMethodPointers;
	[ScaleBounds(Minimum = 24.5f, Maximum = 24.5f)]
	[ScaleBounds(Minimum = 27.1f)]
	public ulong GenericAdjustorThunks;
	public ulong InvokerPointersCount;
	public ulong InvokerPointers;
	[ScaleBounds(Maximum = 27.1f)]
	public ulong CustomAttributeCount;
	[ScaleBounds(Maximum = 27.1f)]
	public ulong CustomAttributeGenerators;
	public ulong UnresolvedVirtualCallCount;
	public ulong UnresolvedVirtualCallPointers;
	public ulong InteropDataCount;
	public ulong InteropData;
	[ScaleBounds(Minimum = 24.3f)]
	public ulong WindowsRuntimeFactoryCount;
	[ScaleBounds(Minimum = 24.3f)]
	public ulong WindowsRuntimeFactoryTable;
	[ScaleBounds(Minimum = 24.2f)]
	public ulong CodeGenModulesCount;
	[ScaleBounds(Minimum = 24.2f)]
	public ulong CodeGenModules;
}
