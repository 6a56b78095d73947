/*
 * Field codes of the port connector record (DMTF SMBIOS type 8) that LabelSource lays out.
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct LabelSource
		{
			/// <summary>
			/// Internal and external connector type bytes.
			/// </summary>
			public enum ConnectorKind : byte
			{
				None = 0x00,
				Centronics,
				MiniCentronics,
				Proprietary,
				Db25PinMale,
				Db25PinFemale,
				Db15PinMale,
				Db15PinFemale,
				Db9PinMale,
				Db9PinFemale,
				Rj11,
				Rj45,
				MiniScsi50Pin,
				MiniDin,
				MicroDin,
				Ps2,
				Infrared,
				HpHil,
				AccessBusUsb,
				SsaScsi,
				CircularDin8Male,
				CircularDin8Female,
				OnBoardIde,
				OnBoardFloppy,
				DualInline9Pin,
				DualInline25Pin,
				DualInline50Pin,
				DualInline68Pin,
				OnBoardSoundInputFromCdRom,
				MiniCentronicsType14,
				MiniCentronicsType26,
				MiniJack,
				Bnc,
				Ieee1394,
				SasSataPlugReceptacle,
				UsbTypeC,
				Pc98 = 0xA0,
				Pc98Hireso,
				PcH98,
				Pc98Note,
				Pc98Full,
				Other = 0xFF
			}

			/// <summary>
			/// Port type byte at offset 08h.
			/// </summary>
			public enum PortKind : byte
			{
				None = 0x00,
				ParallelXtAtCompatible,
				ParallelPs2,
				ParallelEcp,
				ParallelEpp,
				ParallelEcpEpp,
				SerialXtAtCompatible,
				Serial16450,
				Serial16550,
				Serial16550A,
				Scsi,
				Midi,
				Joystick,
				Keyboard,
				Mouse,
				SsaScsi,
				Usb,
				FireWire,
				PcmciaType1,
				PcmciaType2,
				PcmciaType3,
				CardBus,
				AccessBus,
				ScsiII,
				ScsiWide,
				Pc98,
				Pc98Hireso,
				PcH98,
				Video,
				Audio,
				Modem,
				Network,
				Sata,
				Sas,
				Mfdp,
				Thunderbolt,
				Serial8251Compatible = 0xA0,
				Serial8251FifoCompatible,
				Other = 0xFF
			}
		}
	}
}
