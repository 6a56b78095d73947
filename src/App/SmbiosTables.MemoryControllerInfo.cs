/*
 * Field codes of the cooling device record (DMTF SMBIOS type 27) that MemoryControllerInfo lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct MemoryControllerInfo
		{
			/// <summary>
			/// Device type, bits 0-4 of the device type and status byte.
			/// </summary>
			public enum CoolingKind : byte
			{
				Other = 1,
				Unknown,
				Fan,
				CentrifugalBlower,
				ChipFan,
				CabinetFan,
				PowerSupplyFan,
				HeatPipe,
				IntegratedRefrigeration,
				ActiveCooling = 0x10,
				PassiveCooling = 0x11
			}
		}
	}
}
