/*
 * Field codes of the system slot record (DMTF SMBIOS type 9) that SystemSlot lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct SystemSlot
		{
			/// <summary>
			/// Slot characteristics 1 bits; one byte wide.
			/// </summary>
			[Flags]
			public enum SlotAttribute : byte
			{
				CharacteristicsUnknown = 0x01,
				Provides5Volts = 0x02,
				Provides3_3Volts = 0x04,
				SharedOpening = 0x08,
				PcCard16 = 0x10,
				CardBus = 0x20,
				ZoomVideo = 0x40,
				ModemRingResume = 0x80
			}

			/// <summary>
			/// Slot characteristics 2 bits; one byte wide.
			/// </summary>
			[Flags]
			public enum PeerGroup : byte
			{
				PmeSignal = 0x01,
				HotPlug = 0x02,
				SmbusSignal = 0x04,
				Bifurcation = 0x08,
				AsyncSurpriseRemoval = 0x10,
				FlexbusCxl1 = 0x20,
				FlexbusCxl2 = 0x40,
				FlexbusCxl3 = 0x80
			}

			/// <summary>
			/// Slot length codes.
			/// </summary>
			public enum SlotLengthKind : byte
			{
				Other = 1,
				Unknown,
				Short,
				Long,
				Drive2_5Inch,
				Drive3_5Inch
			}
		}
	}
}
