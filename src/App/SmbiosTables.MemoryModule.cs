/*
 * Field codes of the memory module record (DMTF SMBIOS type 6) that MemoryModule lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct MemoryModule
		{
			/// <summary>
			/// Current memory type word at offset 07h.
			/// </summary>
			[Flags]
			public enum ModuleMemoryKind : ushort
			{
				Other = 0x0001,
				Unknown = 0x0002,
				Standard = 0x0004,
				FastPageMode = 0x0008,
				Edo = 0x0010,
				Parity = 0x0020,
				Ecc = 0x0040,
				Simm = 0x0080,
				Dimm = 0x0100,
				BurstEdo = 0x0200,
				Sdram = 0x0400
			}
		}
	}
}
