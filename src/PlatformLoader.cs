/*
 * Reads one XInput controller slot. Probe tells whether a controller is connected there, and
 * GetButtons gives the buttons held at the moment, as XInput's wButtons bit mask.
 */
using System.Runtime.InteropServices;

internal sealed class PlatformLoader
{
	private const int ERROR_SUCCESS = 0;

	[StructLayout(LayoutKind.Sequential)]
	private struct XInputGamepad
	{
		public ushort wButtons;
		public byte bLeftTrigger;
		public byte bRightTrigger;
		public short sThumbLX;
		public short sThumbLY;
		public short sThumbRX;
		public short sThumbRY;
	}

	[StructLayout(LayoutKind.Sequential)]
	private struct XInputState
	{
		public uint dwPacketNumber;
		public XInputGamepad Gamepad;
	}

	[DllImport("xinput1_4.dll", EntryPoint = "XInputGetState")]
	private static extern int XInputGetState(int dwUserIndex, out XInputState pState);

	private readonly ControllerIndex index;

	public PlatformLoader(ControllerIndex index)
	{
		this.index = index;
	}

	/// <summary>True when a controller answers on this slot.</summary>
	public bool Probe()
	{
		return XInputGetState((int)index, out _) == ERROR_SUCCESS;
	}

	/// <summary>The buttons held now; 0 when no controller answers.</summary>
	public ushort GetButtons()
	{
		return XInputGetState((int)index, out XInputState state) == ERROR_SUCCESS ? state.Gamepad.wButtons : (ushort)0;
	}
}
