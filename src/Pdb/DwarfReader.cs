/*
 * A PDB file open for reading: its MSF container and, from the DBI stream, the module directory,
 * the type records (TPI), the symbol records with their globals and publics hash tables, and the
 * section headers that turn a section and offset into an image address.
 */
using System;
using System.IO;

public sealed class DwarfReader : IDisposable
{
    /// <summary>
    /// Fixed stream numbers of a PDB.
    /// </summary>
    private const int DbiStream = 3;

    private const int TpiStream = 2;

    private const int InfoStreamIndex = 1;

    /// <summary>
    /// The publics stream starts with a 28-byte header before its hash table.
    /// </summary>
    private const int PublicsHeaderSize = 28;

    private MsfFile provider;
    private readonly Lazy2<BinaryCursor> directory;
    private readonly Lazy2<InfoStream> symbols;
    private readonly Lazy2<DebugInfoReader> ranges;
    private readonly Lazy2<ResourceIndex> typeUnits;
    private readonly Lazy2<MetadataReader2> lineTable;
    private readonly Lazy2<MetadataReader2> headerTable;
    private readonly Lazy2<uint[]> sectionAddresses;

    public DwarfReader(string path)
        : this(File.ReadAllBytes(path))
    {
    }

    public DwarfReader(byte[] data)
    {
        provider = new MsfFile(data);
        directory = new Lazy2<BinaryCursor>(ReadDirectory);
        symbols = new Lazy2<InfoStream>(() => new InfoStream(this, GetProvider().GetStream(InfoStreamIndex)));
        ranges = new Lazy2<DebugInfoReader>(ReadRanges);
        typeUnits = new Lazy2<ResourceIndex>(ReadTypeUnits);
        lineTable = new Lazy2<MetadataReader2>(() => ReadHashTable(GetDirectory()?.GetGlobalStream(), 0));
        headerTable = new Lazy2<MetadataReader2>(() => ReadHashTable(GetDirectory()?.GetPublicStream(), PublicsHeaderSize));
        sectionAddresses = new Lazy2<uint[]>(ReadSectionAddresses);
    }

    public MsfFile GetProvider()
    {
        return provider;
    }

    /// <summary>
    /// The DBI stream; null when the PDB has none.
    /// </summary>
    public BinaryCursor GetDirectory()
    {
        return directory.Value;
    }

    /// <summary>
    /// The info stream: the PDB's GUID and age, and its named streams.
    /// </summary>
    public InfoStream GetSymbols()
    {
        return symbols.Value;
    }

    /// <summary>
    /// The type records of the TPI stream.
    /// </summary>
    public DebugInfoReader GetRanges()
    {
        return ranges.Value;
    }

    /// <summary>
    /// The symbol record stream; null when the PDB has none.
    /// </summary>
    public ResourceIndex GetTypeUnits()
    {
        return typeUnits.Value;
    }

    /// <summary>
    /// The globals hash table; null when the PDB has none.
    /// </summary>
    public MetadataReader2 GetLineTable()
    {
        return lineTable.Value;
    }

    /// <summary>
    /// The publics hash table; null when the PDB has none.
    /// </summary>
    public MetadataReader2 GetHeaderTable()
    {
        return headerTable.Value;
    }

    /// <summary>
    /// The image address (RVA) of an offset in a section; sections are numbered from 1. A section
    /// the section headers do not list gives 0, or throws when throwIfInvalid is set.
    /// </summary>
    public ulong ResolveAddress(ushort section, uint offset, bool throwIfInvalid)
    {
        uint[] addresses = sectionAddresses.Value;
        if (section == 0 || addresses == null || section > addresses.Length)
        {
            if (throwIfInvalid)
            {
                throw new ArgumentOutOfRangeException(nameof(section));
            }
            return 0;
        }
        return (ulong)addresses[section - 1] + offset;
    }

    private DebugInfoReader ReadRanges()
    {
        IBinaryStream stream = GetProvider().GetStream(TpiStream);
        if (stream == null || stream.GetLength() == 0)
        {
            return null;
        }
        stream.Position = 0;
        HashHeader header = HashHeader.Read(stream);
        CodeBlock2 hash = GetProvider().GetSection(header.GetHashStream());
        return new DebugInfoReader(stream, hash?.GetContext());
    }

    private ResourceIndex ReadTypeUnits()
    {
        CodeBlock2 block = GetDirectory() == null ? null : GetProvider().GetSection(GetDirectory().GetSymbolRecordStream());
        return block == null ? null : new ResourceIndex(block);
    }

    private MetadataReader2 ReadHashTable(ushort? index, int skip)
    {
        if (index == null || GetTypeUnits() == null)
        {
            return null;
        }
        CodeBlock2 block = GetProvider().GetSection(index.Value);
        if (block == null || block.GetContext().GetLength() <= skip)
        {
            return null;
        }
        IBinaryStream stream = block.GetContext();
        stream.Position = skip;
        return new MetadataReader2(stream, GetTypeUnits());
    }

    /// <summary>
    /// VirtualAddress of each section header (40 bytes each, the address at byte 12).
    /// </summary>
    private uint[] ReadSectionAddresses()
    {
        CodeBlock2 block = GetDirectory()?.GetDebugStream(DebugStreamKind.SectionHeaders);
        if (block == null)
        {
            return null;
        }
        IBinaryStream stream = block.GetContext();
        uint[] addresses = new uint[stream.GetLength() / 40];
        for (int i = 0; i < addresses.Length; i++)
        {
            stream.Position = i * 40L + 12;
            addresses[i] = stream.ReadUInt32();
        }
        return addresses;
    }

    private BinaryCursor ReadDirectory()
    {
        IBinaryStream stream = GetProvider().GetStream(DbiStream);
        if (stream == null || stream.GetLength() == 0)
        {
            return null;
        }
        return new BinaryCursor(this, stream);
    }

    public void Dispose()
    {
        provider = null;
    }
}
