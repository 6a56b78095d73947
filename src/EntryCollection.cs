using System.Collections;
using System.Collections.Generic;

public sealed class EntryCollection : IReadOnlyList<TableView>
{
    private LazyCache<uint, string> _strings;
    private Lazy2<List<TableView>> _entries;
    private readonly IBinaryStream _headerStream;
    private readonly IBinaryStream _dataStream;
    private readonly BinaryCursor _reader;
    private readonly IBinaryStream _stringStream;
    private readonly uint[] _offsets;

    /// <summary>
    /// headerStream holds the module records, stringStream the source file names, and offsets
    /// each file's name offset, module by module. Each module's first file is the sum of the file
    /// counts before it.
    /// </summary>
    public EntryCollection(BinaryCursor reader, IBinaryStream headerStream, IBinaryStream dataStream, IBinaryStream stringStream, uint[] offsets)
    {
        _reader = reader;
        _headerStream = headerStream;
        _dataStream = dataStream;
        _stringStream = stringStream;
        _offsets = offsets;
        _strings = new LazyCache<uint, string>(ReadStringAt);
        _entries = new Lazy2<List<TableView>>(() =>
        {
            List<TableView> entries = LoadEntries();
            int first = 0;
            foreach (TableView entry in entries)
            {
                entry.SetOffset(first);
                first += (int)entry.GetCount();
            }
            return entries;
        });
    }

    public int OffsetCount()
    {
        return Offsets().Length;
    }

    public int EntryCount()
    {
        return Entries().Count;
    }

    public IBinaryStream HeaderStream()
    {
        return _headerStream;
    }

    public IBinaryStream DataStream()
    {
        return _dataStream;
    }

    public BinaryCursor Reader()
    {
        return _reader;
    }

    internal List<TableView> Entries()
    {
        return _entries.Value;
    }

    internal IBinaryStream StringStream()
    {
        return _stringStream;
    }

    internal uint[] Offsets()
    {
        return _offsets;
    }

    public int Count
    {
        get
        {
            return Entries().Count;
        }
    }

    public TableView this[int index]
    {
        get
        {
            return Entries()[index];
        }
    }

    public IEnumerator<TableView> GetEnumerator()
    {
        return Entries().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return Entries().GetEnumerator();
    }

    public string GetString(int index)
    {
        return _strings[Offsets()[index]];
    }

    private List<TableView> LoadEntries()
    {
        List<TableView> entries = new List<TableView>();
        while (HeaderStream().GetRemaining() > 0L)
        {
            entries.Add(new TableView(HeaderStream(), this));
        }
        return entries;
    }

    private string ReadStringAt(uint offset)
    {
        StringStream().Position = offset;
        return StringStream().ReadNativeText().GetText();
    }
}
