/*
 * Field codes of the system event log record (DMTF SMBIOS type 15) that DeviceDescriptor lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct DeviceDescriptor
		{
			/// <summary>
			/// Access method byte at offset 0Ah.
			/// </summary>
			public enum DescriptorKind : byte
			{
				IndexedIo8Bit1 = 0,
				IndexedIo8Bit2 = 1,
				IndexedIo16Bit = 2,
				MemoryMapped32Bit = 3,
				GeneralPurposeNonVolatileData = 4
			}

			/// <summary>
			/// Access method address, the double word at offset 10h: an index/data I/O port pair, a 32-bit physical address or a GPNV handle, as the access method says.
			/// </summary>
			public enum DescriptorMode : uint
			{
				None = 0
			}
		}
	}
}
