/*
 * A PDB file open for reading: its MSF container and, from the DBI stream, the module directory.
 */
using System;
using System.IO;

public sealed class DwarfReader : IDisposable
{
    /// <summary>
    /// Fixed stream numbers of a PDB.
    /// </summary>
    private const int DbiStream = 3;

    private MsfFile provider;
    private readonly Lazy2<BinaryCursor> directory;

    public DwarfReader(string path)
        : this(File.ReadAllBytes(path))
    {
    }

    public DwarfReader(byte[] data)
    {
        provider = new MsfFile(data);
        directory = new Lazy2<BinaryCursor>(ReadDirectory);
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
