/*
 * The DBI stream of a PDB (stream 3): a 64-byte header giving the sizes of the substreams that
 * follow it in order (module list, section contributions, section map, source files, type server
 * map, EC names, optional debug headers). GetModules gives the module list with each module's
 * source file names, GetDebugStream the streams the optional debug header names.
 */
using System.IO;

public sealed class BinaryCursor
{
    private readonly DwarfReader session;
    private readonly EntryCollection modules;
    private readonly ushort globalStream;
    private readonly ushort publicStream;
    private readonly ushort symbolRecordStream;
    private readonly ushort[] debugStreams;

    public BinaryCursor(DwarfReader session, IBinaryStream stream)
    {
        this.session = session;
        stream.Position = 0;
        if (stream.ReadInt32() != -1)
        {
            throw new InvalidDataException();
        }
        stream.ReadUInt32();
        stream.ReadUInt32();
        globalStream = stream.ReadUInt16();
        stream.ReadUInt16();
        publicStream = stream.ReadUInt16();
        stream.ReadUInt16();
        symbolRecordStream = stream.ReadUInt16();
        stream.ReadUInt16();
        int moduleInfoSize = stream.ReadInt32();
        int sectionContributionSize = stream.ReadInt32();
        int sectionMapSize = stream.ReadInt32();
        int sourceInfoSize = stream.ReadInt32();
        int typeServerMapSize = stream.ReadInt32();
        stream.ReadUInt32();
        int debugHeaderSize = stream.ReadInt32();
        int ecSize = stream.ReadInt32();
        stream.Position = 64;

        IBinaryStream moduleInfo = stream.Slice(moduleInfoSize);
        stream.SeekTo((uint)(sectionContributionSize + sectionMapSize));
        IBinaryStream sourceInfo = stream.Slice(sourceInfoSize);
        stream.SeekTo((uint)(typeServerMapSize + ecSize));
        debugStreams = new ushort[debugHeaderSize / 2];
        for (int i = 0; i < debugStreams.Length; i++)
        {
            debugStreams[i] = stream.ReadUInt16();
        }

        // Source info: module count, a file count too small for big PDBs (unused), per-module
        // first-file indices (unused), per-module file counts, then one name offset per file and
        // the names buffer.
        ushort moduleCount = sourceInfo.ReadUInt16();
        sourceInfo.ReadUInt16();
        sourceInfo.SeekTo((uint)moduleCount * 2);
        int fileCount = 0;
        for (int i = 0; i < moduleCount; i++)
        {
            fileCount += sourceInfo.ReadUInt16();
        }
        uint[] offsets = new uint[fileCount];
        for (int i = 0; i < offsets.Length; i++)
        {
            offsets[i] = sourceInfo.ReadUInt32();
        }
        IBinaryStream names = sourceInfo.Slice(sourceInfo.GetRemaining());
        sourceInfo.Position = 0;
        modules = new EntryCollection(this, moduleInfo, sourceInfo, names, offsets);
    }

    public DwarfReader GetSession()
    {
        return session;
    }

    public EntryCollection GetModules()
    {
        return modules;
    }

    public ushort GetGlobalStream()
    {
        return globalStream;
    }

    public ushort GetPublicStream()
    {
        return publicStream;
    }

    public ushort GetSymbolRecordStream()
    {
        return symbolRecordStream;
    }

    /// <summary>
    /// One of the streams the optional debug header names; null when it is absent.
    /// </summary>
    public CodeBlock2 GetDebugStream(DebugStreamKind kind)
    {
        if ((int)kind >= debugStreams.Length)
        {
            return null;
        }
        return GetSession().GetProvider().GetSection(debugStreams[(int)kind]);
    }
}
