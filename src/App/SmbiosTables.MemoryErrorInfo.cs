/*
 * Field codes of the electrical current probe record (DMTF SMBIOS type 29) that MemoryErrorInfo lays
 * out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct MemoryErrorInfo
		{
			/// <summary>
			/// Probe location, bits 0-4 of the location and status byte.
			/// </summary>
			public enum ErrorKind : byte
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
