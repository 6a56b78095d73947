/*
 * Field codes of the memory channel record (DMTF SMBIOS type 37).
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct MemoryChannel
		{
			/// <summary>
			/// Channel type byte at offset 04h.
			/// </summary>
			public enum ChannelKind : byte
			{
				Other = 1,
				Unknown,
				Rambus,
				SyncLink
			}
		}
	}
}
