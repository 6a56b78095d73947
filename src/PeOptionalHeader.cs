/*
 * The parts of a PE optional header the binary reader uses, read from either layout: PE32 (magic
 * 0x10B, 32-bit image base) or PE32+ (magic 0x20B, 64-bit image base), followed by the data
 * directories.
 */
using System.IO;

public struct PeOptionalHeader
{
	public const ushort Pe32Magic = 0x10B;

	public const ushort Pe32PlusMagic = 0x20B;

	public ushort Magic;

	public uint AddressOfEntryPoint;

	public ulong ImageBase;

	public uint SectionAlignment;

	public uint FileAlignment;

	public uint SizeOfImage;

	public uint SizeOfHeaders;

	public uint NumberOfRvaAndSizes;

	/// <summary>
	/// RVA and size of each data directory, in directory order (0 is the export table).
	/// </summary>
	public uint[] DirectoryRvas;

	public uint[] DirectorySizes;

	public bool Is32Bit => Magic == Pe32Magic;

	/// <summary>
	/// Reads the header at the reader's position and leaves it after the data directories.
	/// </summary>
	public static PeOptionalHeader Read(BinaryReader reader)
	{
		PeOptionalHeader header = new PeOptionalHeader();
		header.Magic = reader.ReadUInt16();
		if (header.Magic != Pe32Magic && header.Magic != Pe32PlusMagic)
		{
			throw new InvalidDataException("Unknown PE optional header magic 0x" + header.Magic.ToString("X"));
		}
		reader.ReadBytes(14); // linker version, code and data sizes
		header.AddressOfEntryPoint = reader.ReadUInt32();
		reader.ReadUInt32(); // BaseOfCode
		if (header.Is32Bit)
		{
			reader.ReadUInt32(); // BaseOfData
			header.ImageBase = reader.ReadUInt32();
		}
		else
		{
			header.ImageBase = reader.ReadUInt64();
		}
		header.SectionAlignment = reader.ReadUInt32();
		header.FileAlignment = reader.ReadUInt32();
		reader.ReadBytes(16); // operating system, image and subsystem versions, Win32VersionValue
		header.SizeOfImage = reader.ReadUInt32();
		header.SizeOfHeaders = reader.ReadUInt32();
		reader.ReadBytes(8); // CheckSum, Subsystem, DllCharacteristics
		// Stack and heap reserve and commit sizes are pointer-sized.
		reader.ReadBytes(header.Is32Bit ? 16 : 32);
		reader.ReadUInt32(); // LoaderFlags
		header.NumberOfRvaAndSizes = reader.ReadUInt32();
		header.DirectoryRvas = new uint[header.NumberOfRvaAndSizes];
		header.DirectorySizes = new uint[header.NumberOfRvaAndSizes];
		for (int i = 0; i < header.NumberOfRvaAndSizes; i++)
		{
			header.DirectoryRvas[i] = reader.ReadUInt32();
			header.DirectorySizes[i] = reader.ReadUInt32();
		}
		return header;
	}
}
