/*
 * Field codes of the system information record (DMTF SMBIOS type 1).
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct SystemInformation
		{
			/// <summary>
			/// Wake-up type byte at offset 18h.
			/// </summary>
			public enum WakeUpKind : byte
			{
				Reserved = 0,
				Other,
				Unknown,
				ApmTimer,
				ModemRing,
				LanRemote,
				PowerSwitch,
				PciPme,
				AcPowerRestored
			}
		}
	}
}
