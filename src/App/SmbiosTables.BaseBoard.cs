/*
 * Field codes of the cache record (DMTF SMBIOS type 7, 3.1 layout) that BaseBoard lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct BaseBoard
		{
			/// <summary>
			/// SRAM type word (supported at 0Bh, current at 0Dh).
			/// </summary>
			[Flags]
			public enum VendorId : ushort
			{
				Other = 0x01,
				Unknown = 0x02,
				NonBurst = 0x04,
				Burst = 0x08,
				PipelineBurst = 0x10,
				Synchronous = 0x20,
				Asynchronous = 0x40
			}

			/// <summary>
			/// Error correction type byte at offset 10h.
			/// </summary>
			public enum BoardCategory : byte
			{
				Other = 1,
				Unknown,
				None,
				Parity,
				SingleBitEcc,
				MultiBitEcc
			}

			/// <summary>
			/// System cache type byte at offset 11h.
			/// </summary>
			public enum BoardPlacement : byte
			{
				Other = 1,
				Unknown,
				Instruction,
				Data,
				Unified
			}

			/// <summary>
			/// Associativity byte at offset 12h.
			/// </summary>
			public enum BoardOrigin : byte
			{
				Other = 1,
				Unknown,
				DirectMapped,
				TwoWay,
				FourWay,
				FullyAssociative,
				EightWay,
				SixteenWay,
				TwelveWay,
				TwentyFourWay,
				ThirtyTwoWay,
				FortyEightWay,
				SixtyFourWay,
				TwentyWay
			}

			/// <summary>
			/// Operational mode, bits 8-9 of the configuration word.
			/// </summary>
			public enum BoardType : byte
			{
				WriteThrough = 0,
				WriteBack = 1,
				VariesWithAddress = 2,
				Unknown = 3
			}

			/// <summary>
			/// Location, bits 5-6 of the configuration word.
			/// </summary>
			public enum BoardLocation : byte
			{
				Internal = 0,
				External = 1,
				Reserved = 2,
				Unknown = 3
			}
		}
	}
}
