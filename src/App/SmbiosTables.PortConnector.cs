/*
 * Field codes of the onboard devices extended record (DMTF SMBIOS type 41) that PortConnector lays
 * out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct PortConnector
		{
			/// <summary>
			/// Device type, bits 0-6 of the device type byte.
			/// </summary>
			public enum ConnectorKind : byte
			{
				Other = 1,
				Unknown,
				Video,
				ScsiController,
				Ethernet,
				TokenRing,
				Sound,
				PataController,
				SataController,
				SasController,
				WirelessLan,
				Bluetooth,
				Wwan,
				Emmc,
				NvmeController,
				UfsController
			}
		}
	}
}
