/*
 * The metadata registration table of an IL2CPP binary: counts and pointers of the generic classes
 * and instances, the generic method table, the types, the method specs, the field offsets, the
 * type sizes and the metadata usages. All fields are pointer-sized.
 */
public sealed class MetadataRegistrationData
{
	public long GenericClassesCount;
	public ulong GenericClasses;
	public long GenericInstsCount;
	public ulong GenericInsts;
	public long GenericMethodTableCount;
	public ulong GenericMethodTable;
	public long TypesCount;
	public ulong Types;
	public long MethodSpecsCount;
	public ulong MethodSpecs;
	public long FieldOffsetsCount;
	public ulong FieldOffsets;
	public long TypeDefinitionsSizesCount;
	public ulong TypeDefinitionsSizes;
	public ulong MetadataUsagesCount;
	public ulong MetadataUsages;
}
