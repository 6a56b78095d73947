/*
 * Field codes of the baseboard record (DMTF SMBIOS type 2) that CompactRecord lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct CompactRecord
		{
			/// <summary>
			/// Feature flags byte at offset 09h.
			/// </summary>
			[Flags]
			public enum CompactKind : byte
			{
				HostingBoard = 0x01,
				RequiresDaughterBoard = 0x02,
				Removable = 0x04,
				Replaceable = 0x08,
				HotSwappable = 0x10
			}

			/// <summary>
			/// Board type byte at offset 0Dh.
			/// </summary>
			public enum CompactMode : byte
			{
				Unknown = 1,
				Other,
				ServerBlade,
				ConnectivitySwitch,
				SystemManagementModule,
				ProcessorModule,
				IoModule,
				MemoryModule,
				DaughterBoard,
				Motherboard,
				ProcessorMemoryModule,
				ProcessorIoModule,
				InterconnectBoard
			}
		}
	}
}
