/*
 * Maps addresses in a loaded image to file offsets and back through Segments. Each segment's
 * VirtualAddress is relative to Base, and its RawDataPointer is its position in the file. Export
 * lookup loads the export arrays on first use, then resolves a name through the name list, the
 * ordinal list and the function list, in that order. GetTable deserializes its table from mapped
 * data at GetEntryOffset() + Base and caches the result.
 */
using System;
using System.Linq;

public sealed partial class SymbolTable : MetadataReader3
{
	internal readonly byte[] Bytes;

	internal readonly Segment[] Segments;

	internal readonly ulong Base;

	private readonly PeOptionalHeader _optionalHeader;

	private readonly MixedHeader _moduleHeader;

	private uint[] _functionAddresses;

	private uint[] _nameAddresses;

	private ushort[] _nameOrdinals;

	private RefList _table;

	public override long ToFileOffset(ulong address)
	{
		if (address < Base)
		{
			throw new OverflowException(ResourceStringTable.GetString(104907952) + address.ToString(ResourceStringTable.GetString(105049985)) + ResourceStringTable.GetString(104907983) + Base.ToString(ResourceStringTable.GetString(105049985)));
		}
		// The distance from Base is cut to 32 bits. Past the last segment's end, or inside no
		// segment, the result is 0 rather than an exception.
		uint offset = (uint)(address - Base);
		if (offset == 0x80000000u)
		{
			throw new OverflowException(ResourceStringTable.GetString(104907952) + address.ToString(ResourceStringTable.GetString(105049985)) + ResourceStringTable.GetString(104907983) + Base.ToString(ResourceStringTable.GetString(105049985)));
		}
		// This treats the last array entry as the segment that ends highest.
		Segment last = Segments[Segments.Length - 1];
		if (offset > last.VirtualAddress + last.VirtualSize)
		{
			return 0L;
		}
		// Segment ends are inclusive here. For example, VirtualAddress 0x1000, RawDataPointer
		// 0x400 and offset 0x1234 give file offset 0x634.
		Segment segment = Segments.FirstOrDefault((Segment s) => offset >= s.VirtualAddress && offset <= s.VirtualAddress + s.VirtualSize);
		if (segment == null)
		{
			return 0L;
		}
		return offset - (segment.VirtualAddress - segment.RawDataPointer);
	}

	public override ulong ToAddress(uint fileOffset)
	{
		// First throws InvalidOperationException when no segment's raw range holds fileOffset.
		// Here the range end is exclusive.
		Segment segment = Segments.First((Segment s) => fileOffset >= s.RawDataPointer && fileOffset < s.RawDataPointer + s.RawDataSize);
		return Base + segment.VirtualAddress + fileOffset - segment.RawDataPointer;
	}

	public override ulong GetSymbolAddress(string name)
	{
		// Loading happens on the first call only, gated on _functionAddresses being null.
		if (_functionAddresses == null)
		{
			LoadExports();
		}
		// A linear scan reads each export name from the file. The first match wins, and a missing
		// name returns 0.
		int index = Array.FindIndex(_nameAddresses, (uint nameAddress) => ReadString(ToFileOffset(nameAddress + Base)) == name);
		if (index < 0)
		{
			return 0uL;
		}
		ushort ordinal = _nameOrdinals[index];
		// The name's index selects an ordinal, the ordinal indexes the function addresses, and
		// Base is added to give an absolute address.
		return _functionAddresses[ordinal] + Base;
	}

	public override ulong ToRelative(ulong address)
	{
		return address - Base;
	}

	public override ulong GetEntryOffset()
	{
		Segment segment = Segments.FirstOrDefault((Segment s) => s.Name == ResourceStringTable.GetString(104908203));
		// The result is the matching segment's VirtualAddress, or 0 when no segment has that name.
		return (uint)(segment == null ? 0 : (int)segment.VirtualAddress);
	}

	public RefList GetTable()
	{
		if (_table == null)
		{
			byte[] data = GetMappedData();
			_table = TypeSizeCalculator.DeserializeObject(useSmallIntegers, data, GetEntryOffset() + Base);
		}
		return _table;
	}

	public override byte ReadByte2(ulong offset)
	{
		// Indexes Bytes directly, so an offset at or beyond Length throws.
		return Bytes[offset];
	}

	public override long Length() => Bytes.Length;

	public override byte[] GetData()
	{
		return Bytes;
	}
}
