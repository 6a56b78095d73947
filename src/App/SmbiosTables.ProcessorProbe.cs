/*
 * Field codes of the voltage probe record (DMTF SMBIOS type 26) that ProcessorProbe lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct ProcessorProbe
		{
			/// <summary>
			/// Probe location, bits 0-4 of the location and status byte.
			/// </summary>
			public enum ProbeLocation : byte
			{
				Other = 1,
				Unknown,
				Processor,
				Disk,
				PeripheralBay,
				SystemManagementModule,
				Motherboard,
				MemoryModule,
				ProcessorModule,
				PowerUnit,
				AddInCard
			}
		}
	}
}
