/*
 * Field codes of the memory device record (DMTF SMBIOS type 17) that ProcessorInformation lays out;
 * the type detail and operating mode fields are words, the others bytes.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct ProcessorInformation
		{
			/// <summary>
			/// Form factor byte at offset 0Eh.
			/// </summary>
			public enum ProcessorUpgrade : byte
			{
				Other = 1,
				Unknown,
				Simm,
				Sip,
				Chip,
				Dip,
				Zip,
				ProprietaryCard,
				Dimm,
				Tsop,
				RowOfChips,
				Rimm,
				Sodimm,
				Srimm,
				Fbdimm,
				Die,
				Camm
			}

			/// <summary>
			/// Memory type byte at offset 12h.
			/// </summary>
			public enum ProcessorStatusKind : byte
			{
				Other = 1,
				Unknown,
				Dram,
				Edram,
				Vram,
				Sram,
				Ram,
				Rom,
				Flash,
				Eeprom,
				Feprom,
				Eprom,
				Cdram,
				ThreeDram,
				Sdram,
				Sgram,
				Rdram,
				Ddr,
				Ddr2,
				Ddr2Fbdimm,
				Ddr3 = 0x18,
				Fbd2,
				Ddr4,
				Lpddr,
				Lpddr2,
				Lpddr3,
				Lpddr4,
				LogicalNonVolatile,
				Hbm,
				Hbm2,
				Ddr5,
				Lpddr5,
				Hbm3
			}

			/// <summary>
			/// Type detail word at offset 13h.
			/// </summary>
			[Flags]
			public enum ProcessorIdentityKind : ushort
			{
				Reserved = 0x0001,
				Other = 0x0002,
				Unknown = 0x0004,
				FastPaged = 0x0008,
				StaticColumn = 0x0010,
				PseudoStatic = 0x0020,
				Rambus = 0x0040,
				Synchronous = 0x0080,
				Cmos = 0x0100,
				Edo = 0x0200,
				WindowDram = 0x0400,
				CacheDram = 0x0800,
				NonVolatile = 0x1000,
				Registered = 0x2000,
				Unbuffered = 0x4000,
				Lrdimm = 0x8000
			}

			/// <summary>
			/// Memory technology byte at offset 28h.
			/// </summary>
			public enum CacheInfoKind : byte
			{
				Other = 1,
				Unknown,
				Dram,
				NvdimmN,
				NvdimmF,
				NvdimmP,
				IntelOptane
			}

			/// <summary>
			/// Memory operating mode capability word at offset 29h.
			/// </summary>
			[Flags]
			public enum SerialFlagKind : ushort
			{
				Reserved = 0x0001,
				Other = 0x0002,
				Unknown = 0x0004,
				Volatile = 0x0008,
				ByteAccessiblePersistent = 0x0010,
				BlockAccessiblePersistent = 0x0020
			}
		}
	}
}
