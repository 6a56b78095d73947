/*
 * Reads a package through the DwarfReader in _reader and exposes the header's file id, payload
 * size and entry count. Items are gathered by walking every table in the directory. For each op
 * code in ImageItemReader.SupportedCodes, in order, each matching entry is wrapped in a ClassView tied to
 * this reader and its table. The item list, the count-keyed lookup and the offsets are read
 * through their fields' Value, and records come from _records by key. Dispose releases the mapped
 * view and nothing else.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

public sealed class ContainerReader : SymbolReaderBase, IDisposable
{
	private MappedFileView _view;
	
	private Lazy2<List<IItemSource>> _items;
	
	private LazyCache<OperandRecord, GameRecord> _records;
	
	private Lazy2<Dictionary<int, IItemSource>> _itemsById;
	
	private Lazy2<uint[]> _offsets;
	
	private readonly DwarfReader _reader;
	
	/// <summary>
	/// Maps the symbol file at path and opens it; every list is built on first use.
	/// </summary>
	public ContainerReader(string path)
	{
		_view = new MappedFileView(path);
		_reader = new DwarfReader(_view.ReadAll());
		_items = new Lazy2<List<IItemSource>>(BuildItems);
		_records = new LazyCache<OperandRecord, GameRecord>(CreateRecord);
		_itemsById = new Lazy2<Dictionary<int, IItemSource>>(BuildItemsById);
		_offsets = new Lazy2<uint[]>(ReadOffsets);
	}
	
	internal DwarfReader GetRootBox()
	{
		DwarfReader reader = this._reader;
		return reader;
	}
	
	public StringTable GetInfo()
	{
		return GetRootBox().GetSymbols().GetNames();
	}
	
	public FileHeader3 GetHeader()
	{
		return GetRootBox().GetSymbols().Header;
	}
	
	internal Dictionary<int, IItemSource> GetCuesById()
	{
		Lazy2<Dictionary<int, IItemSource>> itemsById = this._itemsById;
		return itemsById.Value;
	}
	
	internal uint[] GetOffsets()
	{
		Lazy2<uint[]> offsets = this._offsets;
		return offsets.Value;
	}
	
	public Guid GetFileId()
	{
		return GetHeader().GetFileId();
	}
	
	public uint GetTimescale()
	{
		return GetHeader().GetPayloadSize();
	}
	
	public int GetBoxCount()
	{
		return (int)GetHeader().GetEntryCount();
	}
	
	public IReadOnlyList<IItemSource> GetItems()
	{
		Lazy2<List<IItemSource>> items = this._items;
		return items.Value;
	}
	
	[IndexerName("Record")]
	internal GameRecord this[OperandRecord key]
	{
		get
		{
			GameRecord record = this._records[key];
			return record;
		}
	}
	
	public IItemSource FindCue(int index)
	{
		IItemSource item = null;
		// Returns null instead of throwing when no item has this count.
		this.GetCuesById().TryGetValue(index, out item);
		return item;
	}
	
	public void Dispose()
	{
		_view?.Dispose();
	}
	
	private List<IItemSource> BuildItems()
	{
		List<IItemSource> items = new List<IItemSource>();
		foreach (TableView table in GetRootBox().GetDirectory().GetModules())
		{
			ResourceIndex index = table.GetBlobs();
			OpCode[] codes = ImageItemReader.SupportedCodes;
			for (int i = 0; i < codes.Length; i++)
			{
				OpCode code = codes[i];
				foreach (ImageItemReader item in index[code])
				{
					items.Add(new ClassView(this, item, table));
				}
			}
		}
		return items;
	}
	
	private GameRecord CreateRecord(OperandRecord key)
	{
		GameRecord record = new GameRecord(this, key);
		return record;
	}
	
	private Dictionary<int, IItemSource> BuildItemsById()
	{
		IReadOnlyList<IItemSource> items = this.GetItems();
		Func<IItemSource, int> keySelector = item => item.GetCount();
		// ToDictionary throws ArgumentException if two items report the same count, so counts must
		// be unique across all tables.
		return items.ToDictionary(keySelector);
	}
	
	private uint[] ReadOffsets()
	{
		IBinaryStream stream = GetRootBox().GetDirectory().GetDebugStream(DebugStreamKind.TokenRidMap)?.GetContext();
		// With no stream there is no offset table, so GetOffsets can return null.
		if (stream == null)
		{
			return null;
		}
		// Each offset takes four bytes, and the division rounds down, so a value of 10 gives 2
		// entries and any leftover bytes are never read.
		int count = (int)(stream.GetLength() / 4L);
		uint[] offsets = new uint[count];
		for (int i = 0; i < count; i++)
		{
			offsets[i] = stream.ReadUInt32();
		}
		return offsets;
	}
}
