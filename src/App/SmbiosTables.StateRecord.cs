/*
 * Field codes of the memory controller record (DMTF SMBIOS type 5) that StateRecord lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct StateRecord
		{
			/// <summary>
			/// Error detecting method byte at offset 04h.
			/// </summary>
			public enum StateKind : byte
			{
				Other = 1,
				Unknown,
				None,
				Parity8Bit,
				Ecc32Bit,
				Ecc64Bit,
				Ecc128Bit,
				Crc
			}

			/// <summary>
			/// Error correcting capability byte at offset 05h.
			/// </summary>
			[Flags]
			public enum StateGroup : byte
			{
				Other = 0x01,
				Unknown = 0x02,
				None = 0x04,
				SingleBitErrorCorrecting = 0x08,
				DoubleBitErrorCorrecting = 0x10,
				ErrorScrubbing = 0x20
			}

			/// <summary>
			/// Supported and current interleave bytes at offsets 06h and 07h.
			/// </summary>
			public enum StateValue : byte
			{
				Other = 1,
				Unknown,
				OneWay,
				TwoWay,
				FourWay,
				EightWay,
				SixteenWay
			}
		}
	}
}
