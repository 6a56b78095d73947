/*
 * Builds a ModuleImage from the bytes of a global metadata file: the header first, then every
 * table it lists, each read as rows of the row type for the current SymbolLoader.Threshold. Also
 * the lookups of field default values and the decoding of default value bytes.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

public sealed partial class ModuleImage
{
    private ModuleImage(MemoryStream stream) : base(stream)
    {
        header = ReadObjectAt<IndexHeader>(0);
        blocks = ReadTable<PageWindow>(header.ImagesOffset, header.ImagesSize);
        sections = ReadTable<MemberNode>(header.TypeDefinitionsOffset, header.TypeDefinitionsSize);
        relocations = ReadTable<ModuleLocation>(header.AssembliesOffset, header.AssembliesSize);
        offsets = ReadTable<uint>(header.VTableMethodsOffset, header.VTableMethodsSize);
        entries = ReadTable<MethodDefinition2>(header.MethodsOffset, header.MethodsSize);
        entryFlags = ReadTable<ParameterRow>(header.ParametersOffset, header.ParametersSize);
        symbolRefs = ReadTable<FieldRecord>(header.FieldsOffset, header.FieldsSize);
        valueSlots = ReadTable<ValueSlot>(header.FieldDefaultValuesOffset, header.FieldDefaultValuesSize);
        functions = ReadTable<ConstantValue>(header.ParameterDefaultValuesOffset, header.ParameterDefaultValuesSize);
        methodDefs = ReadTable<PropertyRecord>(header.PropertiesOffset, header.PropertiesSize);
        stringEntries = ReadTable<StringEntry>(header.StringLiteralOffset, header.StringLiteralSize);
        startIndices = ReadTable<int>(header.InterfacesOffset, header.InterfacesSize);
        endIndices = ReadTable<int>(header.NestedTypesOffset, header.NestedTypesSize);
        tokens = ReadTable<int>(header.GenericParameterConstraintsOffset, header.GenericParameterConstraintsSize);
        properties = ReadTable<EventRecord>(header.EventsOffset, header.EventsSize);
        parameters = ReadTable<TileRange>(header.GenericContainersOffset, header.GenericContainersSize);
        constants = ReadTable<ArchiveEntry>(header.GenericParametersOffset, header.GenericParametersSize);
        genericParams = ReadTable<ResourceLookup2>(header.FieldRefsOffset, header.FieldRefsSize);

        // Tables that exist only in some versions stay empty in the others.
        bool before245 = SymbolLoader.Threshold <= 24.5f;
        fieldRanges = before245 ? ReadTable<FieldRange>(header.MetadataUsageListsOffset, header.MetadataUsageListsSize) : Array.Empty<FieldRange>();
        links = before245 ? ReadTable<LinkEntry>(header.MetadataUsagePairsOffset, header.MetadataUsagePairsSize) : Array.Empty<LinkEntry>();
        eventRanges = SymbolLoader.Threshold <= 24.1f ? ReadTable<SlotHandle>(header.RgctxEntriesOffset, header.RgctxEntriesSize) : Array.Empty<SlotHandle>();
        bool before29 = SymbolLoader.Threshold < 29f;
        methodBodies = before29 ? ReadTable<MethodBodyRecord>(header.AttributesInfoOffset, header.AttributesInfoSize) : Array.Empty<MethodBodyRecord>();
        ordinals = before29 ? ReadTable<int>(header.AttributeTypesOffset, header.AttributeTypesSize) : Array.Empty<int>();
        attributes = before29 ? new System.Collections.Generic.List<AttributeEntry>() : ReadTable<AttributeEntry>(header.AttributeDataRangeOffset, header.AttributeDataRangeSize).ToList();

        _slotsByIndex = new System.Collections.Generic.Dictionary<int, ValueSlot>();
        _slotsByField = new System.Collections.Generic.Dictionary<FieldRecord, ValueSlot>();
        foreach (ValueSlot slot in valueSlots)
        {
            // The first entry for a field wins.
            if (_slotsByIndex.ContainsKey(slot.FieldIndex))
            {
                continue;
            }
            _slotsByIndex[slot.FieldIndex] = slot;
            if (slot.FieldIndex >= 0 && slot.FieldIndex < symbolRefs.Length)
            {
                _slotsByField[symbolRefs[slot.FieldIndex]] = slot;
            }
        }

        _stringCache = new ConcurrentDictionary<int, string>();
        _bodyCache = new ConcurrentDictionary<PageWindow, MethodBodyRecord[]>();

        offsetTable = new System.Collections.Generic.Dictionary<uint, System.Collections.Generic.SortedDictionary<uint, uint>>();
        if (links.Length != 0)
        {
            BuildCodeDependencyGraph();
        }
    }

    /// <summary>
    /// The default value entry of the field at index in the field table, or null when it has none.
    /// </summary>
    public ValueSlot ProcessExecute(int index)
    {
        return _slotsByIndex.TryGetValue(index, out ValueSlot slot) ? slot : null;
    }

    public ValueSlot GetFieldDefault(FieldRecord field)
    {
        return _slotsByField.TryGetValue(field, out ValueSlot slot) ? slot : null;
    }

    /// <summary>
    /// Decodes the default value stored at dataIndex in the default value blob as the type at
    /// typeIndex. From version 29 the 32-bit integers and string lengths are stored compressed.
    /// Types without a fixed encoding give null.
    /// </summary>
    public object ReadDefaultValue(int typeIndex, int dataIndex)
    {
        if (dataIndex < 0 || SymbolLoader.CurrentBinary == null)
        {
            return null;
        }
        long position = ResolveRva(dataIndex);
        bool compressed = SymbolLoader.Threshold >= 29f;
        switch (SymbolLoader.CurrentBinary.GetRecord(typeIndex).GetKind())
        {
            case PageKind.Boolean:
                return ReadBytesAt(position, 1)[0] != 0;
            case PageKind.U1:
                return ReadBytesAt(position, 1)[0];
            case PageKind.I1:
                return (sbyte)ReadBytesAt(position, 1)[0];
            case PageKind.Char:
                return BitConverter.ToChar(ReadBytesAt(position, 2), 0);
            case PageKind.U2:
                return BitConverter.ToUInt16(ReadBytesAt(position, 2), 0);
            case PageKind.I2:
                return BitConverter.ToInt16(ReadBytesAt(position, 2), 0);
            case PageKind.U4:
                return compressed ? ReadVarUInt(position, out _) : BitConverter.ToUInt32(ReadBytesAt(position, 4), 0);
            case PageKind.I4:
                return compressed ? ReadVarInt(position, out _) : BitConverter.ToInt32(ReadBytesAt(position, 4), 0);
            case PageKind.U8:
                return BitConverter.ToUInt64(ReadBytesAt(position, 8), 0);
            case PageKind.I8:
                return BitConverter.ToInt64(ReadBytesAt(position, 8), 0);
            case PageKind.R4:
                return BitConverter.ToSingle(ReadBytesAt(position, 4), 0);
            case PageKind.R8:
                return BitConverter.ToDouble(ReadBytesAt(position, 8), 0);
            case PageKind.String:
                int length;
                int lengthSize;
                if (compressed)
                {
                    length = ReadVarInt(position, out lengthSize);
                }
                else
                {
                    length = BitConverter.ToInt32(ReadBytesAt(position, 4), 0);
                    lengthSize = 4;
                }
                // A length of -1 stands for a null string.
                if (length < 0)
                {
                    return null;
                }
                return Encoding.UTF8.GetString(ReadBytesAt(position + lengthSize, length));
            default:
                return null;
        }
    }

    /// <summary>
    /// Reads a table of byteSize bytes at offset as rows of T.
    /// </summary>
    private T[] ReadTable<T>(uint offset, int byteSize) where T : new()
    {
        int rowSize = GetRowSize(typeof(T));
        if (byteSize <= 0 || rowSize == 0)
        {
            return Array.Empty<T>();
        }
        return ReadObjectsAt<T>(offset, byteSize / rowSize);
    }

    /// <summary>
    /// The byte size of one row: a primitive's own size, or the sum of the primitive public fields
    /// the current version reads.
    /// </summary>
    private static int GetRowSize(Type type)
    {
        if (type.IsPrimitive)
        {
            return Marshal.SizeOf(type);
        }
        int size = 0;
        foreach (FieldInfo field in type.GetFields())
        {
            if (field.FieldType.IsPrimitive && !field.IsNotSerialized && TypeSizeCalculator.ShouldSerializeField(field))
            {
                size += Marshal.SizeOf(field.FieldType);
            }
        }
        return size;
    }
}
