/*
 * Symbols of a module without a symbol file: the names its PE image exports, each at the module's
 * base address plus the export's RVA.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection.PortableExecutable;
using System.Text;

internal static partial class SymbolFileReader
{
    private static IEnumerable<ModuleEntry> ReadBinarySymbols(ModuleInfo module)
    {
        if (!File.Exists(module.FilePath))
        {
            yield break;
        }
        List<ModuleEntry> entries = new List<ModuleEntry>();
        using (FileStream file = File.OpenRead(module.FilePath))
        using (PEReader reader = new PEReader(file))
        {
            PEHeader header = reader.PEHeaders.PEHeader;
            if (header == null || header.ExportTableDirectory.Size == 0)
            {
                yield break;
            }
            Dictionary<int, byte[]> sections = new Dictionary<int, byte[]>();
            IBinaryStream directory = ReadImage(reader, sections, header.ExportTableDirectory.RelativeVirtualAddress);
            // Export directory: flags, time stamp, version, name, ordinal base and function count,
            // then the name count and the RVAs of the function, name and ordinal tables.
            directory.SeekTo(24);
            uint nameCount = directory.ReadUInt32();
            int functions = directory.ReadInt32();
            int names = directory.ReadInt32();
            int ordinals = directory.ReadInt32();
            for (uint i = 0; i < nameCount; i++)
            {
                uint nameAddress = ReadImage(reader, sections, names + (int)(i * 4)).ReadUInt32();
                ushort ordinal = ReadImage(reader, sections, ordinals + (int)(i * 2)).ReadUInt16();
                uint address = ReadImage(reader, sections, functions + ordinal * 4).ReadUInt32();
                string name = ReadImage(reader, sections, (int)nameAddress).ReadNativeText().GetText();
                entries.Add(new ModuleEntry
                {
                    Name = string.Concat(module.GetName(), ResourceStringTable.GetString(105045964), name),
                    ImageBase = module.GetBaseAddress() + address,
                    Size = 0
                });
            }
        }
        foreach (ModuleEntry entry in entries)
        {
            yield return entry;
        }
    }

    /// <summary>
    /// The image from an RVA to the end of its section; each section is read once into sections.
    /// </summary>
    private static IBinaryStream ReadImage(PEReader reader, Dictionary<int, byte[]> sections, int address)
    {
        foreach (SectionHeader section in reader.PEHeaders.SectionHeaders)
        {
            int size = System.Math.Max(section.VirtualSize, section.SizeOfRawData);
            if (address < section.VirtualAddress || address >= section.VirtualAddress + size)
            {
                continue;
            }
            if (!sections.TryGetValue(section.VirtualAddress, out byte[] data))
            {
                data = reader.GetSectionData(section.VirtualAddress).GetContent().AsSpan().ToArray();
                sections[section.VirtualAddress] = data;
            }
            return new ByteArrayStream(data) { Position = address - section.VirtualAddress };
        }
        throw new BadImageFormatException();
    }
}
