using System;
using System.Runtime.InteropServices;

/// <summary>
/// Thin wrappers over xinput1_4.dll. Each wrapper returns the native result code unchanged, so
/// callers must check it themselves.
/// </summary>
internal sealed class GamepadProvider : Device
{
	public int SetVibration(int userIndex, XInputVibration vibration)
		=> NativeMethods.SetVibrationValue(userIndex, vibration);

	public int GetState(int userIndex, out XInputState state)
		=> NativeMethods.XInputGetState(userIndex, out state);

	/// <summary>
	/// Always throws NotSupportedException; the arguments are ignored.
	/// </summary>
	public int ReadReserved(int userIndex, nint first, nint second, nint third, nint fourth)
		=> throw new NotSupportedException(ResourceStringTable.GetString(105035184));

	public void SetEnabled(DebugMode enable)
		=> NativeMethods.XInputEnable(enable);

	public int GetBatteryInfo(int userIndex, BatteryDeviceType deviceType, out BatteryInformation batteryInformation)
		=> NativeMethods.XInputGetBatteryInformation(userIndex, deviceType, out batteryInformation);

	public int GetKeystroke(int userIndex, int reserved, out KeystrokeData keystroke)
		=> NativeMethods.XInputGetKeystroke(userIndex, reserved, out keystroke);

	public int GetCapabilities(int userIndex, CapabilityFlags flags, out XInputCapabilities capabilities)
		=> NativeMethods.XInputGetCapabilities(userIndex, flags, out capabilities);

	private static class NativeMethods
	{
		[DllImport("xinput1_4.dll", EntryPoint = "XInputGetKeystroke", CallingConvention = CallingConvention.StdCall)]
		public static extern int XInputGetKeystroke(int userIndex, int reserved, out KeystrokeData keystroke);

		[DllImport("xinput1_4.dll", EntryPoint = "XInputGetBatteryInformation", CallingConvention = CallingConvention.StdCall)]
		public static extern int XInputGetBatteryInformation(int userIndex, BatteryDeviceType deviceType, out BatteryInformation batteryInformation);

		[DllImport("xinput1_4.dll", EntryPoint = "XInputSetState", CallingConvention = CallingConvention.StdCall)]
		private static extern unsafe int XInputSetState(int userIndex, void* vibration);

		[DllImport("xinput1_4.dll", EntryPoint = "XInputGetState", CallingConvention = CallingConvention.StdCall)]
		public static extern int XInputGetState(int userIndex, out XInputState state);

		[DllImport("xinput1_4.dll", EntryPoint = "XInputEnable", CallingConvention = CallingConvention.StdCall)]
		public static extern void XInputEnable(DebugMode enable);

		[DllImport("xinput1_4.dll", EntryPoint = "XInputGetCapabilities", CallingConvention = CallingConvention.StdCall)]
		public static extern int XInputGetCapabilities(int userIndex, CapabilityFlags flags, out XInputCapabilities capabilities);

		/// <summary>
		/// vibration is a by-value parameter, so its address is fixed for the call and needs no
		/// pinning.
		/// </summary>
		public static unsafe int SetVibrationValue(int userIndex, XInputVibration vibration)
		{
			return XInputSetState(userIndex, &vibration);
		}
	}
}
