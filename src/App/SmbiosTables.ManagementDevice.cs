/*
 * Field codes of the management device record (DMTF SMBIOS type 34).
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct ManagementDevice
		{
			/// <summary>
			/// Device type byte at offset 05h.
			/// </summary>
			public enum ManagementDeviceKind : byte
			{
				Other = 1,
				Unknown,
				Lm75,
				Lm78,
				Lm79,
				Lm80,
				Lm81,
				Adm9240,
				Ds1780,
				Maxim1617,
				Gl518Sm,
				W83781D,
				Ht82H791
			}

			/// <summary>
			/// Address type byte at offset 0Ah.
			/// </summary>
			public enum ManagementAddressKind : byte
			{
				Other = 1,
				Unknown,
				IoPort,
				Memory,
				SmBus
			}
		}
	}
}
