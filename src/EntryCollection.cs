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
        return StringStream().ReadEntry().ToText();
    }
}
