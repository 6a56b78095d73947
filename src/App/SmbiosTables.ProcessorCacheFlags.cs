/*
 * Field codes of the hardware security record (DMTF SMBIOS type 24) that ProcessorCacheFlags lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct ProcessorCacheFlags
		{
			/// <summary>
			/// One two-bit password or reset status of the hardware security settings byte.
			/// </summary>
			public enum CacheFlagState : byte
			{
				Disabled = 0,
				Enabled = 1,
				NotImplemented = 2,
				Unknown = 3
			}
		}
	}
}
