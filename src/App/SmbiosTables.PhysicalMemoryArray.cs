/*
 * Field codes of the physical memory array record (DMTF SMBIOS type 16).
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct PhysicalMemoryArray
		{
			/// <summary>
			/// Location byte at offset 04h.
			/// </summary>
			public enum ArrayLocation : byte
			{
				Other = 0x01,
				Unknown,
				SystemBoard,
				IsaAddOnCard,
				EisaAddOnCard,
				PciAddOnCard,
				McaAddOnCard,
				PcmciaAddOnCard,
				ProprietaryAddOnCard,
				NuBus,
				Pc98C20AddOnCard = 0xA0,
				Pc98C24AddOnCard,
				Pc98EAddOnCard,
				Pc98LocalBusAddOnCard,
				CxlAddOnCard
			}

			/// <summary>
			/// Use byte at offset 05h.
			/// </summary>
			public enum ArrayUse : byte
			{
				Other = 1,
				Unknown,
				SystemMemory,
				VideoMemory,
				FlashMemory,
				NonVolatileRam,
				CacheMemory
			}

			/// <summary>
			/// Memory error correction byte at offset 06h.
			/// </summary>
			public enum ArrayErrorCorrection : byte
			{
				Other = 1,
				Unknown,
				None,
				Parity,
				SingleBitEcc,
				MultiBitEcc,
				Crc
			}
		}
	}
}
