/*
 * Field codes of the built-in pointing device record (DMTF SMBIOS type 21).
 */
using System;

namespace App {
	public static partial class SmbiosTables
	{
		public partial struct PointingDevice
		{
			/// <summary>
			/// Type byte at offset 04h.
			/// </summary>
			public enum PointingDeviceKind : byte
			{
				Other = 1,
				Unknown,
				Mouse,
				TrackBall,
				TrackPoint,
				GlidePoint,
				TouchPad,
				TouchScreen,
				OpticalSensor
			}

			/// <summary>
			/// Interface byte at offset 05h.
			/// </summary>
			public enum PointingDeviceInterface : byte
			{
				Other = 0x01,
				Unknown,
				Serial,
				Ps2,
				Infrared,
				HpHil,
				BusMouse,
				Adb,
				BusMouseDb9 = 0xA0,
				BusMouseMicroDin,
				Usb,
				I2C,
				Spi
			}
		}
	}
}
