/*
 * Field codes of the IPMI device information record (DMTF SMBIOS type 38).
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct IpmiDeviceInformation
		{
			/// <summary>
			/// Interface type byte at offset 04h.
			/// </summary>
			public enum IpmiInterfaceKind : byte
			{
				Unknown = 0,
				Kcs,
				Smic,
				BlockTransfer,
				Ssif
			}
		}
	}
}
