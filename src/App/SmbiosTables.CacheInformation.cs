/*
 * Field codes of the cache record (DMTF SMBIOS type 7, layout before 3.1) that CacheInformation lays
 * out; configuration, sizes and supported SRAM type are words, the rest bytes.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct CacheInformation
		{
			/// <summary>
			/// Cache configuration word: level in bits 0-2, socketed bit 3, location bits 5-6, enabled bit 7, operational mode bits 8-9.
			/// </summary>
			[Flags]
			public enum ConfigurationKind : ushort
			{
				Level1 = 0x0000,
				Level2 = 0x0001,
				Level3 = 0x0002,
				Socketed = 0x0008,
				External = 0x0020,
				LocationUnknown = 0x0060,
				Enabled = 0x0080,
				WriteBack = 0x0100,
				VariesWithAddress = 0x0200,
				ModeUnknown = 0x0300
			}

			/// <summary>
			/// Maximum cache size word: size in bits 0-14, 64K granularity when bit 15 is set.
			/// </summary>
			[Flags]
			public enum MaximumSizeKind : ushort
			{
				Granularity64K = 0x8000
			}

			/// <summary>
			/// Installed size word, coded as the maximum size.
			/// </summary>
			[Flags]
			public enum InstalledSizeKind : ushort
			{
				Granularity64K = 0x8000
			}

			/// <summary>
			/// Supported SRAM type word.
			/// </summary>
			[Flags]
			public enum SramKind : ushort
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
			/// SRAM type bits, one byte wide in this layout.
			/// </summary>
			[Flags]
			public enum CurrentSramKind : byte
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
			/// Error correction type byte.
			/// </summary>
			public enum ErrorCorrectionKind : byte
			{
				Other = 1,
				Unknown,
				None,
				Parity,
				SingleBitEcc,
				MultiBitEcc
			}
		}
	}
}
