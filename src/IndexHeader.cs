/*
 * The header of an IL2CPP global metadata file: the signature and version, then an offset and a
 * byte size for every table and blob in the file, in file order. Tables that exist only in some
 * versions carry ScaleBounds, so the reflective reader skips them for other versions.
 */
public sealed class IndexHeader
{
	public uint Signature;
	public int Version;
	public uint StringLiteralOffset;
	public int StringLiteralSize;
	/// <summary>Start of the string literal bytes.</summary>
	public uint StringStart;
	public int StringDataSize;
	/// <summary>Start of the zero-terminated identifier strings (names).</summary>
	public uint NameStart;
	public int NameSize;
	public uint EventsOffset;
	public int EventsSize;
	public uint PropertiesOffset;
	public int PropertiesSize;
	public uint MethodsOffset;
	public int MethodsSize;
	public uint ParameterDefaultValuesOffset;
	public int ParameterDefaultValuesSize;
	public uint FieldDefaultValuesOffset;
	public int FieldDefaultValuesSize;
	/// <summary>Start of the blob holding field and parameter default values.</summary>
	public int IndexStart;
	public int DefaultValueDataSize;
	public uint FieldMarshaledSizesOffset;
	public int FieldMarshaledSizesSize;
	public uint ParametersOffset;
	public int ParametersSize;
	public uint FieldsOffset;
	public int FieldsSize;
	public uint GenericParametersOffset;
	public int GenericParametersSize;
	public uint GenericParameterConstraintsOffset;
	public int GenericParameterConstraintsSize;
	public uint GenericContainersOffset;
	public int GenericContainersSize;
	public uint NestedTypesOffset;
	public int NestedTypesSize;
	public uint InterfacesOffset;
	public int InterfacesSize;
	public uint VTableMethodsOffset;
	public int VTableMethodsSize;
	public uint InterfaceOffsetsOffset;
	public int InterfaceOffsetsSize;
	public uint TypeDefinitionsOffset;
	public int TypeDefinitionsSize;
	[ScaleBounds(Maximum = 24.1f)]
	public uint RgctxEntriesOffset;
	[ScaleBounds(Maximum = 24.1f)]
	public int RgctxEntriesSize;
	public uint ImagesOffset;
	public int ImagesSize;
	public uint AssembliesOffset;
	public int AssembliesSize;
	[ScaleBounds(Maximum = 24.5f)]
	public uint MetadataUsageListsOffset;
	[ScaleBounds(Maximum = 24.5f)]
	public int MetadataUsageListsSize;
	[ScaleBounds(Maximum = 24.5f)]
	public uint MetadataUsagePairsOffset;
	[ScaleBounds(Maximum = 24.5f)]
	public int MetadataUsagePairsSize;
	public uint FieldRefsOffset;
	public int FieldRefsSize;
	public uint ReferencedAssembliesOffset;
	public int ReferencedAssembliesSize;
	[ScaleBounds(Maximum = 27.1f)]
	public uint AttributesInfoOffset;
	[ScaleBounds(Maximum = 27.1f)]
	public int AttributesInfoSize;
	[ScaleBounds(Maximum = 27.1f)]
	public uint AttributeTypesOffset;
	[ScaleBounds(Maximum = 27.1f)]
	public int AttributeTypesSize;
	[ScaleBounds(Minimum = 29f)]
	public uint AttributeDataOffset;
	[ScaleBounds(Minimum = 29f)]
	public int AttributeDataSize;
	[ScaleBounds(Minimum = 29f)]
	public uint AttributeDataRangeOffset;
	[ScaleBounds(Minimum = 29f)]
	public int AttributeDataRangeSize;
	public uint UnresolvedVirtualCallParameterTypesOffset;
	public int UnresolvedVirtualCallParameterTypesSize;
	public uint UnresolvedVirtualCallParameterRangesOffset;
	public int UnresolvedVirtualCallParameterRangesSize;
	public uint WindowsRuntimeTypeNamesOffset;
	public int WindowsRuntimeTypeNamesSize;
	[ScaleBounds(Minimum = 27f)]
	public uint WindowsRuntimeStringsOffset;
	[ScaleBounds(Minimum = 27f)]
	public int WindowsRuntimeStringsSize;
	public uint ExportedTypeDefinitionsOffset;
	public int ExportedTypeDefinitionsSize;
}
