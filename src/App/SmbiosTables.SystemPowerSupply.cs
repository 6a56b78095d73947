/*
 * Field codes of the system power supply record (DMTF SMBIOS type 39), all packed into its
 * characteristics word.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct SystemPowerSupply
		{
			/// <summary>
			/// DMTF power supply type (characteristics bits 10-13 in the spec).
			/// </summary>
			public enum PowerSupplyKind : byte
			{
				Other = 1,
				Unknown,
				Linear,
				Switching,
				Battery,
				Ups,
				Converter,
				Regulator
			}

			/// <summary>
			/// Power supply status (characteristics bits 7-9).
			/// </summary>
			public enum PowerSupplyStatus : byte
			{
				Other = 1,
				Unknown,
				OK,
				NonCritical,
				Critical
			}

			/// <summary>
			/// Input voltage range switching (characteristics bits 3-6 in the spec).
			/// </summary>
			public enum UpgradeLevel : byte
			{
				Other = 1,
				Unknown,
				Manual,
				AutoSwitch,
				WideRange,
				NotApplicable
			}
		}
	}
}
