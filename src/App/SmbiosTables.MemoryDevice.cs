/*
 * Field codes of the BIOS information record (DMTF SMBIOS type 0) that MemoryDevice lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct MemoryDevice
		{
			/// <summary>
			/// BIOS characteristics, the quad word at offset 0Ah; bits 32-63 are vendor and system specific.
			/// </summary>
			[Flags]
			public enum FormFactorKind : ulong
			{
				Reserved0 = 1UL << 0,
				Reserved1 = 1UL << 1,
				Unknown = 1UL << 2,
				NotSupported = 1UL << 3,
				Isa = 1UL << 4,
				Mca = 1UL << 5,
				Eisa = 1UL << 6,
				Pci = 1UL << 7,
				Pcmcia = 1UL << 8,
				PlugAndPlay = 1UL << 9,
				Apm = 1UL << 10,
				Upgradeable = 1UL << 11,
				Shadowing = 1UL << 12,
				VlVesa = 1UL << 13,
				Escd = 1UL << 14,
				BootFromCd = 1UL << 15,
				SelectableBoot = 1UL << 16,
				RomSocketed = 1UL << 17,
				BootFromPcmcia = 1UL << 18,
				Edd = 1UL << 19,
				JapaneseFloppyNec = 1UL << 20,
				JapaneseFloppyToshiba = 1UL << 21,
				Floppy525Inch360K = 1UL << 22,
				Floppy525Inch1_2M = 1UL << 23,
				Floppy35Inch720K = 1UL << 24,
				Floppy35Inch2_88M = 1UL << 25,
				PrintScreen = 1UL << 26,
				Keyboard8042 = 1UL << 27,
				SerialServices = 1UL << 28,
				PrinterServices = 1UL << 29,
				CgaMonoVideo = 1UL << 30,
				NecPc98 = 1UL << 31
			}
		}
	}
}
