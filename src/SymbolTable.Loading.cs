/*
 * Reads a PE image for SymbolTable: the DOS stub's pointer to the PE signature, the file header,
 * the optional header and the section table. The export directory is read on first use, and the
 * mapped data is the raw bytes of the section GetEntryOffset names.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

public sealed partial class SymbolTable
{
	public SymbolTable(MemoryStream input) : base(input, 0L)
	{
		Bytes = input.ToArray();
		Position = 0x3C;
		Position = ReadUInt32();
		// "PE\0\0"
		if (ReadUInt32() != 0x00004550u)
		{
			throw new BadImageFormatException("Missing PE signature");
		}
		_moduleHeader = ReadObjectAt<MixedHeader>(Position);
		long optionalHeaderStart = Position;
		_optionalHeader = PeOptionalHeader.Read(this);
		useSmallIntegers = _optionalHeader.Is32Bit;
		Runtime = _optionalHeader.Is32Bit ? RuntimeKind.X86 : RuntimeKind.X64;
		Base = _optionalHeader.ImageBase;
		// The section table follows the optional header, whose size the file header gives (Flags
		// holds SizeOfOptionalHeader, Version NumberOfSections).
		Position = optionalHeaderStart + _moduleHeader.Flags;
		Segments = new Segment[_moduleHeader.Version];
		for (int i = 0; i < Segments.Length; i++)
		{
			Segments[i] = new Segment
			{
				Name = Encoding.ASCII.GetString(ReadBytes(8)).TrimEnd('\0'),
				VirtualSize = ReadUInt32(),
				VirtualAddress = ReadUInt32(),
				RawDataSize = ReadUInt32(),
				RawDataPointer = ReadUInt32()
			};
			ReadBytes(12); // relocation and line number pointers and counts
			Segments[i].Characteristics = ReadUInt32();
		}
	}

	/// <summary>
	/// Reads the export directory: the function address table, and the parallel name and ordinal
	/// tables. An image without exports gets empty tables.
	/// </summary>
	private void LoadExports()
	{
		if (_optionalHeader.NumberOfRvaAndSizes == 0 || _optionalHeader.DirectoryRvas[0] == 0)
		{
			_nameAddresses = Array.Empty<uint>();
			_nameOrdinals = Array.Empty<ushort>();
			_functionAddresses = Array.Empty<uint>();
			return;
		}
		Position = ToFileOffset(_optionalHeader.DirectoryRvas[0] + Base);
		ReadBytes(16); // Characteristics, TimeDateStamp, version, Name
		ReadUInt32(); // ordinal base
		uint functionCount = ReadUInt32();
		uint nameCount = ReadUInt32();
		uint functionsRva = ReadUInt32();
		uint namesRva = ReadUInt32();
		uint ordinalsRva = ReadUInt32();

		Position = ToFileOffset(functionsRva + Base);
		uint[] functions = new uint[functionCount];
		for (int i = 0; i < functionCount; i++)
		{
			functions[i] = ReadUInt32();
		}
		Position = ToFileOffset(namesRva + Base);
		_nameAddresses = new uint[nameCount];
		for (int i = 0; i < nameCount; i++)
		{
			_nameAddresses[i] = ReadUInt32();
		}
		Position = ToFileOffset(ordinalsRva + Base);
		_nameOrdinals = new ushort[nameCount];
		for (int i = 0; i < nameCount; i++)
		{
			_nameOrdinals[i] = ReadUInt16();
		}
		// Set last: GetSymbolAddress loads on a null _functionAddresses.
		_functionAddresses = functions;
	}

	/// <summary>
	/// The raw bytes of the section whose virtual address GetEntryOffset gives, or none when the
	/// image has no such section.
	/// </summary>
	private byte[] GetMappedData()
	{
		Segment segment = Segments.FirstOrDefault((Segment s) => s.Name == ResourceStringTable.GetString(104908203));
		if (segment == null)
		{
			return Array.Empty<byte>();
		}
		int length = (int)Math.Min(segment.RawDataSize, (uint)Math.Max(0, Bytes.Length - (int)segment.RawDataPointer));
		byte[] data = new byte[length];
		Buffer.BlockCopy(Bytes, (int)segment.RawDataPointer, data, 0, length);
		return data;
	}

	public override byte[] GetRawBytes()
	{
		return Bytes;
	}
}
