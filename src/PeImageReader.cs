/*
 * Parses a native library image from a byte array and exposes its relocation blocks, first debug
 * record, exports, imports and thread-start callbacks as lazily built lists. The constructor
 * reads the headers once through PEReader, rejects managed images and, when asked, non-library
 * images, and copies the bytes of a kept image into unmanaged memory. Each loader turns directory
 * RVAs into file offsets with RvaToOffset. Each loader bounds-checks every read against the copied
 * block with CheckRange before marshalling structures or strings from it. The copied block is
 * shared by all loaders and freed by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.PortableExecutable;
using System.Runtime.InteropServices;

/// <summary>
/// Represents a portable executable image.
/// </summary>
internal sealed class PeImageReader : IDisposable
{
	/// <summary>
	/// Constructs an instance of this class from the byte image of an executable file.
	/// </summary>
	/// <param name="data">The data.</param>
	/// <param name="ensureIsDll">if set to <c>true</c> [ensure is dll].</param>
	/// <exception cref="BadImageFormatException">The image is not a DLL or is a managed image.</exception>
	internal PeImageReader(byte[] data, bool ensureIsDll = true)
	{
		// PEReader is used only to parse the headers. The PEHeaders object is kept after the
		// reader is disposed, and the later directory walks use the raw copy instead.
		var reader = new PEReader(new MemoryStream(data));
		try { this.Headers = reader.PEHeaders; }
		finally { ((IDisposable)reader).Dispose(); }
		if (ensureIsDll && !this.Headers.IsDll)
			throw new BadImageFormatException(ResourceStringTable.GetString(105103833));
		// A non-null CorHeader marks a managed image, which is always refused, whatever
		// ensureIsDll says.
		if (this.Headers.CorHeader != null)
			throw new BadImageFormatException(ResourceStringTable.GetString(105103619));

		// The unmanaged copy is made only for an image that is kept, and is what every loader
		// reads, so it must stay alive until all Lazy values the caller needs have been built.
		ntPtr = Marshal.AllocHGlobal(data.Length);
		Marshal.Copy(data, 0, ntPtr, data.Length);
		ntLength = data.Length;

		// The loaders run only on first access to each Lazy, so a malformed directory throws then,
		// not during construction.
		BaseRelocations = new Lazy<List<SectionTable2>>(LoadBaseRelocations);
		DebugInfo = new Lazy<ImportEntry>(LoadDebugInformation);

		Exports = new Lazy<List<ExportEntry>>(LoadExports);
		Imports = new Lazy<List<ImportEntry2>>(LoadImports);
		TlsCallbacks = new Lazy<List<TlsCallback>>(LoadTlsCallbacks);
	}

	/// <summary>
	/// Disposes this instance.
	/// </summary>
	public void Dispose()
	{
		// Lazy values not yet built read from this block, so they must be forced before Dispose is
		// called.
		Marshal.FreeHGlobal(ntPtr);
	}

	/// <summary>
	/// Loads the base relocations.
	/// </summary>
	/// <returns>The collection of base relocations.</returns>
	private List<SectionTable2> LoadBaseRelocations()
	{
		// Setup
		var retVal = new List<SectionTable2>();
		if (this.Headers.PEHeader.BaseRelocationTableDirectory.RelativeVirtualAddress == 0)
			return retVal;

		// Blocks follow one another back to back until a block whose Second field, its byte size,
		// is zero.
		int absoluteAddress = RvaToOffset(this.Headers.PEHeader.BaseRelocationTableDirectory.RelativeVirtualAddress);
		while (true)
		{
			// Get the header
			CheckRange(absoluteAddress, Marshal.SizeOf<IntPair>());
			IntPair relocationInfo = Marshal.PtrToStructure<IntPair>(ntPtr + absoluteAddress);
			if (relocationInfo.Second == 0)
				break;
			// A size smaller than the header would leave the loop unable to advance, or would make
			// the entry count negative, so it is rejected.
			if (relocationInfo.Second < Marshal.SizeOf<IntPair>())
				throw new BadImageFormatException();
			CheckRange(absoluteAddress, relocationInfo.Second);

			// Load the entries
			int shortCount = (relocationInfo.Second - Marshal.SizeOf<IntPair>()) / 2;
			var entriesList = new List<RelocationEntry>();
			for (int i = 0; i < shortCount; i++)
			{
				ushort shortEntry = Marshal.PtrToStructure<ushort>(ntPtr + absoluteAddress + Marshal.SizeOf<IntPair>() + 2 * i);
				// The low 12 bits are the offset within the block's page and the high 4 bits are
				// the type, so 0xA123 gives offset 0x123 and type 0xA.
				int offset = shortEntry & 0xFFF;
				int type = shortEntry >> 12;
				entriesList.Add(new RelocationEntry((short)offset, (Descriptor2)(byte)type));
			}

			// The block's First field is an RVA, and it is stored converted to a file offset.
			retVal.Add(new SectionTable2(RvaToOffset(relocationInfo.First), entriesList));
			absoluteAddress += relocationInfo.Second;
		}

		return retVal;
	}

	/// <summary>
	/// Loads the debug information.
	/// </summary>
	/// <returns>The debug information.</returns>
	private ImportEntry LoadDebugInformation()
	{
		if (this.Headers.PEHeader.DebugTableDirectory.RelativeVirtualAddress == 0)
			return null;

		// Only the first record of the debug directory is read. Its Offset field is treated as an
		// RVA that leads to the header and the zero-terminated name after it.
		int absoluteAddress = RvaToOffset(this.Headers.PEHeader.DebugTableDirectory.RelativeVirtualAddress);
		CheckRange(absoluteAddress, Marshal.SizeOf<OffsetRecord>());
		var info = Marshal.PtrToStructure<OffsetRecord>(ntPtr + absoluteAddress);
		int entry = RvaToOffset(info.Offset);
		CheckRange(entry, Marshal.SizeOf<CodeViewHeader>());
		var debugHeader = Marshal.PtrToStructure<CodeViewHeader>(ntPtr + entry);
		string dllName = ReadAnsiString(entry + Marshal.SizeOf<CodeViewHeader>());
		// The signature text has a resource-table substring removed before it is stored together
		// with the timestamp and the name.
		return new ImportEntry(debugHeader.TimeDateStamp, debugHeader.Signature.ToString().Replace(ResourceStringTable.GetString(105039795), string.Empty), dllName);
	}

	/// <summary>
	/// Loads the exports.
	/// </summary>
	/// <returns>List of exports</returns>
	private List<ExportEntry> LoadExports()
	{
		// Setup
		var retVal = new List<ExportEntry>();
		if (this.Headers.PEHeader.ExportTableDirectory.RelativeVirtualAddress == 0)
			return retVal;

		int exportDirectory = RvaToOffset(this.Headers.PEHeader.ExportTableDirectory.RelativeVirtualAddress);
		CheckRange(exportDirectory, Marshal.SizeOf<ValueBlock>());
		var imageBase = Marshal.PtrToStructure<ValueBlock>(ntPtr + exportDirectory);

		// Read the table of exported functions.
		int functionTable = RvaToOffset(imageBase.Value3);
		CheckRange(functionTable, (long)imageBase.Value1 * sizeof(int));
		int[] funcNametableAddress = new int[imageBase.Value1];
		Marshal.Copy(ntPtr + functionTable, funcNametableAddress, 0, imageBase.Value1);

		// Each function gets the ordinal Value0 plus its index, so with Value0 = 1 and three
		// functions the ordinals are 1, 2 and 3, all unnamed for now.
		foreach (int export in funcNametableAddress)
			retVal.Add(new ExportEntry(null, export, (short)(imageBase.Value0 + retVal.Count)));

		// Value4 and Value5 point to two parallel tables of Value2 entries: name RVAs and 16-bit
		// indexes into the function table.
		int nameTable = RvaToOffset(imageBase.Value4);
		CheckRange(nameTable, (long)imageBase.Value2 * sizeof(int));
		int[] nametableAddress = new int[imageBase.Value2];
		Marshal.Copy(ntPtr + nameTable, nametableAddress, 0, imageBase.Value2);

		int ordinalTableOffset = RvaToOffset(imageBase.Value5);
		CheckRange(ordinalTableOffset, (long)imageBase.Value2 * sizeof(short));
		short[] ordinalTable = new short[imageBase.Value2];
		Marshal.Copy(ntPtr + ordinalTableOffset, ordinalTable, 0, imageBase.Value2);

		for (int i = 0; i < imageBase.Value2; i++)
		{
			string name = ReadAnsiString(RvaToOffset(nametableAddress[i]));

			// A name whose ordinal-table entry is 2, with Value0 = 1, is given to the export that
			// has ordinal 3.
			int ordinalIndex = imageBase.Value0 + ordinalTable[i];
			retVal.Find(a => a.Ordinal == ordinalIndex).Name = name;
		}
		return retVal;
	}

	/// <summary>
	/// Loads the imports.
	/// </summary>
	/// <returns>List of imports</returns>
	private List<ImportEntry2> LoadImports()
	{
		ImportContext context;
		context.Image = this;
		context.Entries = new List<ImportEntry2>();

		if (this.Headers.PEHeader.ImportTableDirectory.RelativeVirtualAddress == 0)
			return context.Entries;


		int absoluteAddress = RvaToOffset(this.Headers.PEHeader.ImportTableDirectory.RelativeVirtualAddress);
		int importTableIndex = 0;
		while (true)
		{
			int descriptorOffset = absoluteAddress + Marshal.SizeOf<SparseRecord>() * importTableIndex;
			CheckRange(descriptorOffset, Marshal.SizeOf<SparseRecord>());
			var importImageDescriptor = Marshal.PtrToStructure<SparseRecord>(ntPtr + descriptorOffset);
			if (importImageDescriptor.Second == 0)
				break;

			string dll = ReadAnsiString(RvaToOffset(importImageDescriptor.Second));
			// When the descriptor's First field is zero, the table at Third is read for both the
			// names and the addresses.
			int sad = importImageDescriptor.First == 0 ? RvaToOffset(importImageDescriptor.Third) : RvaToOffset(importImageDescriptor.First);
			int bd = RvaToOffset(importImageDescriptor.Third);
			LoadSingleModule(dll, sad, bd, ref context);
			importTableIndex++;
		}

		// Delay-load descriptors are read only after the regular ones, and their entries are added
		// to the same list.
		if (this.Headers.PEHeader.DelayImportTableDirectory.RelativeVirtualAddress == 0)
			return context.Entries;

		absoluteAddress = RvaToOffset(this.Headers.PEHeader.DelayImportTableDirectory.RelativeVirtualAddress);
		importTableIndex = 0;
		while (true)
		{
			int descriptorOffset = absoluteAddress + Marshal.SizeOf<DelayImportDescriptor>() * importTableIndex;
			CheckRange(descriptorOffset, Marshal.SizeOf<DelayImportDescriptor>());
			var importImageDescriptor = Marshal.PtrToStructure<DelayImportDescriptor>(ntPtr + descriptorOffset);
			if (importImageDescriptor.DllNameRva == 0)
				break;

			string dll = ReadAnsiString(RvaToOffset(importImageDescriptor.DllNameRva));
			int sad = RvaToOffset(importImageDescriptor.ImportNameTableRva);
			int bd = RvaToOffset(importImageDescriptor.ImportAddressTableRva);
			LoadSingleModule(dll, sad, bd, ref context);
			importTableIndex++;
		}

		return context.Entries;
	}

	/// <summary>
	/// Loads the TLS callbacks.
	/// </summary>
	/// <returns>List of TLS callbacks</returns>
	private List<TlsCallback> LoadTlsCallbacks()
	{
		// Setup
		var retVal = new List<TlsCallback>();
		if (this.Headers.PEHeader.ThreadLocalStorageTableDirectory.RelativeVirtualAddress == 0)
			return retVal;

		int absoluteAddress = RvaToOffset(this.Headers.PEHeader.ThreadLocalStorageTableDirectory.RelativeVirtualAddress);

		long dataAddress;
		// PE32 images use a 32-bit directory and PE32+ images a 64-bit one. In both, the Timestamp
		// field is used as the virtual address of a zero-terminated pointer array, and zero means
		// there is no array.
		if (this.Headers.PEHeader.Magic == PEMagic.PE32)
		{
			CheckRange(absoluteAddress, Marshal.SizeOf<Tls32Directory>());
			var info = Marshal.PtrToStructure<Tls32Directory>(ntPtr + absoluteAddress);
			if (info.Timestamp == 0)
				return retVal;
			dataAddress = info.Timestamp;
		}
		else
		{
			CheckRange(absoluteAddress, Marshal.SizeOf<LongRecord>());
			var info = Marshal.PtrToStructure<LongRecord>(ntPtr + absoluteAddress);
			if (info.Timestamp == 0L)
				return retVal;
			dataAddress = info.Timestamp;
		}

		// The virtual address is made relative by subtracting ImageBase before it is converted.
		// For example, 0x10003000 with ImageBase 0x10000000 gives RVA 0x3000.
		int startDataOffsetAddress = RvaToOffset((int)(dataAddress - (long)Headers.PEHeader.ImageBase));
		int entry = 0;

		while (true)
		{
			int pointerSize = this.Headers.PEHeader.Magic == PEMagic.PE32 ? 4 : 8;
			// The array ends at the first zero pointer, and each slot is checked before it is
			// read.
			CheckRange(startDataOffsetAddress + (long)pointerSize * entry, pointerSize);
			ulong funcAddr = this.Headers.PEHeader.Magic == PEMagic.PE32 ? (ulong)Marshal.ReadInt32(ntPtr + startDataOffsetAddress + (4 * entry)) : (ulong)Marshal.ReadInt64(ntPtr + startDataOffsetAddress + (8 * entry));
			if (funcAddr == 0)
				break;

			retVal.Add(new TlsCallback(RvaToOffset((int)((long)funcAddr - (long)Headers.PEHeader.ImageBase))));
			entry++;
		}

		return retVal;
	}

	/// <summary>
	/// Converts a RVA to an absolute address
	/// </summary>
	/// <param name="rva">The relative virtual address.</param>
	/// <returns>The absolute address</returns>
	private int RvaToOffset(int rva)
	{
		// First throws InvalidOperationException when no section's virtual range contains the RVA.
		// For a section at VA 0x2000 with raw data at 0x400, RVA 0x2010 maps to offset 0x410.
		var section = this.Headers.SectionHeaders.First(i => i.VirtualAddress <= rva && rva < i.VirtualAddress + i.VirtualSize);
		return section.PointerToRawData + (rva - section.VirtualAddress);
	}

	/// <summary>
	/// Ensures that a range of bytes lies within the image.
	/// </summary>
	/// <param name="offset">The offset of the range.</param>
	/// <param name="size">The size of the range.</param>
	private void CheckRange(long offset, long size)
	{
		// The check is done in long so that offset + size cannot wrap past int.MaxValue.
		if (offset < 0 || size < 0 || offset + size > ntLength)
			throw new BadImageFormatException();
	}

	/// <summary>
	/// Reads a zero-terminated ANSI string that lies within the image.
	/// </summary>
	/// <param name="offset">The offset of the string.</param>
	/// <returns>The string</returns>
	private string ReadAnsiString(int offset)
	{
		CheckRange(offset, 1);
		int length = 0;
		// The scan stops at the end of the image when no terminator is found, so the string is
		// then cut short rather than read past the block.
		while (offset + length < ntLength && Marshal.ReadByte(ntPtr + offset + length) != 0)
			length++;
		return Marshal.PtrToStringAnsi(ntPtr + offset, length);
	}

	/// <summary>
	/// Loads a single module from the import directory.
	/// </summary>
	/// <param name="module">Module name.</param>
	/// <param name="lookupTable">The import lookup table.</param>
	/// <param name="importAddresses">The import address table.</param>
	/// <param name="context">The import context holding the results.</param>
	private void LoadSingleModule(string module, int lookupTable, int importAddresses, ref ImportContext context)
	{
		int tableIndex = 0;
		while (true)
		{
			long hint;
			// Lookup entries are 4 bytes wide in PE32 and 8 bytes wide in PE32+, and a zero entry
			// ends the module's list.
			int absoluteAddress = this.Headers.PEHeader.Magic == PEMagic.PE32 ? lookupTable + (4 * tableIndex) : lookupTable + (8 * tableIndex);
			CheckRange(absoluteAddress, this.Headers.PEHeader.Magic == PEMagic.PE32 ? 4 : 8);
			hint = this.Headers.PEHeader.Magic == PEMagic.PE32 ? Marshal.ReadInt32(ntPtr + absoluteAddress) : Marshal.ReadInt64(ntPtr + absoluteAddress);
			if (hint == 0)
				break;

			// The stored address is the file offset of the matching import address slot, not an
			// RVA.
			absoluteAddress = this.Headers.PEHeader.Magic == PEMagic.PE32 ? importAddresses + (4 * tableIndex) : importAddresses + (8 * tableIndex);
			switch (this.Headers.PEHeader.Magic)
			{
				// A set top bit marks an import by ordinal. The entry then has no name, and the
				// low 16 bits become the ordinal.
				case PEMagic.PE32 when (hint & 0x80000000L) == 0x80000000L:
				case PEMagic.PE32Plus when (hint & long.MinValue) == long.MinValue:
					context.Entries.Add(new ImportEntry2(module, null, absoluteAddress, (short)hint));
					tableIndex++;
					continue;
			}

			// Otherwise the entry is an RVA to a 16-bit hint followed by the zero-terminated name,
			// and that hint is stored in the ordinal position.
			int functionOffset = RvaToOffset((int)hint);
			CheckRange(functionOffset, sizeof(short));
			short functionOrdinal = Marshal.ReadInt16(ntPtr + functionOffset);
			string functionName = ReadAnsiString(functionOffset + 2);
			context.Entries.Add(new ImportEntry2(module, functionName, absoluteAddress, functionOrdinal));
			tableIndex++;
		}
	}

	/// <summary>
	/// Passed by ref, so every module adds its entries to the single list that LoadImports returns.
	/// </summary>
	private struct ImportContext
	{
		public PeImageReader Image;
		public List<ImportEntry2> Entries;
	}

	private readonly nint ntPtr = 0;

	private readonly int ntLength;

	/// <summary>
	/// Gets the headers of the image.
	/// </summary>
	internal readonly PEHeaders Headers;

	/// <summary>
	/// Gets the base relocation blocks of the image.
	/// </summary>
	internal readonly Lazy<List<SectionTable2>> BaseRelocations;

	/// <summary>
	/// Gets the debug information from the image.
	/// </summary>
	internal readonly Lazy<ImportEntry> DebugInfo;

	/// <summary>
	/// Gets the exports of this instance.
	/// </summary>
	internal readonly Lazy<List<ExportEntry>> Exports;

	/// <summary>
	/// Gets the imports of this instance.
	/// </summary>
	internal readonly Lazy<List<ImportEntry2>> Imports;

	/// <summary>
	/// Gets the TLS callbacks from this instance.
	/// </summary>
	internal readonly Lazy<List<TlsCallback>> TlsCallbacks;
}
