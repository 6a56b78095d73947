/*
 * The system enclosure or chassis record (DMTF SMBIOS type 3) up to its contained-element list,
 * packed the same way as the other records of SmbiosTables.
 */
using System.Runtime.InteropServices;

namespace App {
	public static partial class SmbiosTables
	{
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SystemEnclosure
		{
			public SmbiosHeader Header;

			public byte Manufacturer;

			/// <summary>
			/// Chassis type in bits 0-6; bit 7 tells that a chassis lock is present.
			/// </summary>
			public byte Type;

			public byte Version;

			public byte SerialNumber;

			public byte AssetTag;

			public byte BootUpState;

			public byte PowerSupplyState;

			public byte ThermalState;

			public byte SecurityStatus;

			public uint OemDefined;

			public byte Height;

			public byte PowerCordCount;

			public byte ContainedElementCount;

			public byte ContainedElementRecordLength;
		}
	}
}
