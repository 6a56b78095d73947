/*
 * Finds the binary's two registration tables by the counts they must hold. The code registration
 * starts with the method count up to 24.2; from 24.2 it is found through the code module named
 * after the core library, whose name string, module record and module array are followed back by
 * reference. The metadata registration holds the type count as both its field offset count and
 * its type size count, two pointers apart. Each search gives the table's virtual address, or 0.
 */
using System;
using System.Linq;
using System.Reflection;

public sealed partial class SignatureScanner
{
    private const string CoreLibraryName = "mscorlib.dll";

    private int PointerSize => reader.useSmallIntegers ? 4 : 8;

    private ulong ReadPointerAt(long offset)
    {
        if (offset < 0 || offset + PointerSize > data.Length)
        {
            return 0uL;
        }
        return reader.useSmallIntegers ? BitConverter.ToUInt32(data, (int)offset) : BitConverter.ToUInt64(data, (int)offset);
    }

    private bool MapsIntoFile(ulong address)
    {
        return address != 0uL && reader.TryToFileOffset(address, out long offset) && offset > 0;
    }

    private ulong OffsetToAddress(long offset)
    {
        return reader.TryToAddress((uint)offset, out ulong address) ? address : 0uL;
    }

    /// <summary>
    /// The byte offset of a field in a registration record, counting the pointer-sized fields the
    /// current version reads before it.
    /// </summary>
    private int GetFieldOffset(Type type, string fieldName)
    {
        int index = 0;
        foreach (FieldInfo field in type.GetFields())
        {
            if (field.Name == fieldName)
            {
                return index * PointerSize;
            }
            if (TypeSizeCalculator.ShouldSerializeField(field))
            {
                index++;
            }
        }
        throw new ArgumentException(fieldName);
    }

    /// <summary>
    /// Code registration before 24.2: a method count followed by a pointer that maps into the file.
    /// </summary>
    public ulong FindRva()
    {
        foreach (uint offset in FindPointer((ulong)smallStride))
        {
            ulong methodPointers = ReadPointerAt(offset + PointerSize);
            if (methodPointers != 0uL && reader.TryToFileOffset(methodPointers, out long pointersOffset) && pointersOffset > 0)
            {
                ulong address = OffsetToAddress(offset);
                if (address != 0uL)
                {
                    return address;
                }
            }
        }
        return 0uL;
    }

    /// <summary>
    /// Code registration from 24.2: the core library's name string, the module records whose
    /// first field points at it, the module array slots that point at a module, and the array
    /// start that a code registration points at with the image count just before.
    /// </summary>
    public ulong FindRvaV242()
    {
        int imageCount = SymbolLoader.Layout?.blocks.Length ?? 0;
        int modulesOffset = GetFieldOffset(typeof(CodeRegistrationData), nameof(CodeRegistrationData.CodeGenModules));
        foreach (uint nameOffset in FindString(CoreLibraryName + "\0"))
        {
            ulong nameAddress = OffsetToAddress(nameOffset);
            if (nameAddress == 0uL)
            {
                continue;
            }
            foreach (ulong moduleAddress in FindReferences(nameAddress))
            {
                foreach (ulong slotAddress in FindReferences(moduleAddress))
                {
                    // The core library's slot can be anywhere in the array, so every possible
                    // array start up to the image count is tried.
                    for (int i = 0; i < Math.Max(imageCount, 1); i++)
                    {
                        ulong arrayStart = slotAddress - (ulong)(i * PointerSize);
                        foreach (ulong fieldAddress in FindReferences(arrayStart))
                        {
                            if (!reader.TryToFileOffset(fieldAddress - (ulong)PointerSize, out long countOffset) || countOffset <= 0)
                            {
                                continue;
                            }
                            ulong count = ReadPointerAt(countOffset);
                            if (imageCount == 0 || count == (ulong)imageCount)
                            {
                                return fieldAddress - (ulong)modulesOffset;
                            }
                        }
                    }
                }
            }
        }
        return 0uL;
    }

    /// <summary>
    /// Metadata registration before 24.5: the type count as the type size count, with the same
    /// count two pointers before it as the field offset count.
    /// </summary>
    public ulong FindContextTable()
    {
        return FindMetadataRegistration(false);
    }

    /// <summary>
    /// Metadata registration from 24.5: the same counts, and the type and type size pointers must
    /// also map into the file.
    /// </summary>
    public ulong FindContextTableV245()
    {
        return FindMetadataRegistration(true);
    }

    private ulong FindMetadataRegistration(bool checkPointers)
    {
        Type type = typeof(MetadataRegistrationData);
        int sizesCountOffset = GetFieldOffset(type, nameof(MetadataRegistrationData.TypeDefinitionsSizesCount));
        int fieldOffsetsCountOffset = GetFieldOffset(type, nameof(MetadataRegistrationData.FieldOffsetsCount));
        int typesOffset = GetFieldOffset(type, nameof(MetadataRegistrationData.Types));
        int sizesOffset = GetFieldOffset(type, nameof(MetadataRegistrationData.TypeDefinitionsSizes));
        foreach (uint offset in FindPointer((ulong)largeStride))
        {
            long start = offset - (long)sizesCountOffset;
            if (start < 0 || ReadPointerAt(start + fieldOffsetsCountOffset) != (ulong)largeStride)
            {
                continue;
            }
            if (checkPointers && !(MapsIntoFile(ReadPointerAt(start + typesOffset)) && MapsIntoFile(ReadPointerAt(start + sizesOffset))))
            {
                continue;
            }
            ulong address = OffsetToAddress(start);
            if (address != 0uL)
            {
                return address;
            }
        }
        return 0uL;
    }
}
