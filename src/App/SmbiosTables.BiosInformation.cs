/*
 * Field codes of the portable battery record (DMTF SMBIOS type 22) that BiosInformation lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct BiosInformation
		{
			/// <summary>
			/// Device chemistry byte at offset 09h.
			/// </summary>
			public enum BiosFeatures : byte
			{
				Other = 1,
				Unknown,
				LeadAcid,
				NickelCadmium,
				NickelMetalHydride,
				LithiumIon,
				ZincAir,
				LithiumPolymer
			}
		}
	}
}
