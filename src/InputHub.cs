/*
 * The global keyboard hook. InstallHook installs a low-level keyboard hook (WH_KEYBOARD_LL) on the
 * calling thread, replacing any hook installed before, so keys pressed while another window has the
 * focus are seen too; the thread must pump messages, as the WPF UI thread does. Each key-down is
 * turned into a WPF Key and raised to the handlers added with AddKeyPressedHandler; the key is
 * always passed on to the next hook.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Input;

public sealed class KeyEventInfo : EventArgs
{
	public KeyEventInfo(Key key)
	{
		Key = key;
	}

	public Key Key { get; }
}

public static class InputHub
{
	private const int WH_KEYBOARD_LL = 13;
	private const int WM_KEYDOWN = 0x0100;
	private const int WM_SYSKEYDOWN = 0x0104;

	private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

	[StructLayout(LayoutKind.Sequential)]
	private struct KBDLLHOOKSTRUCT
	{
		public uint vkCode;
		public uint scanCode;
		public uint flags;
		public uint time;
		public IntPtr dwExtraInfo;
	}

	[DllImport("user32.dll", SetLastError = true)]
	private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

	[DllImport("user32.dll", SetLastError = true)]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool UnhookWindowsHookEx(IntPtr hhk);

	[DllImport("user32.dll")]
	private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

	[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
	private static extern IntPtr GetModuleHandle(string lpModuleName);

	/// <summary>
	/// Held in a field so the collector does not free the delegate while Windows still calls it.
	/// </summary>
	private static readonly LowLevelKeyboardProc hookProc = HookCallback;
	private static IntPtr hookHandle = IntPtr.Zero;

	private static event EventHandler<KeyEventInfo> KeyPressed;

	/// <summary>Adds a handler for key-downs seen by the hook.</summary>
	public static void AddKeyPressedHandler(EventHandler<KeyEventInfo> handler)
	{
		KeyPressed += handler;
	}

	/// <summary>Installs the hook, removing the one installed before.</summary>
	public static void InstallHook()
	{
		if (hookHandle != IntPtr.Zero)
		{
			UnhookWindowsHookEx(hookHandle);
			hookHandle = IntPtr.Zero;
		}
		using ProcessModule module = Process.GetCurrentProcess().MainModule;
		hookHandle = SetWindowsHookEx(WH_KEYBOARD_LL, hookProc, GetModuleHandle(module?.ModuleName), 0);
	}

	private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
	{
		if (nCode >= 0 && (wParam == (IntPtr)WM_KEYDOWN || wParam == (IntPtr)WM_SYSKEYDOWN))
		{
			KBDLLHOOKSTRUCT data = Marshal.PtrToStructure<KBDLLHOOKSTRUCT>(lParam);
			KeyPressed?.Invoke(null, new KeyEventInfo(KeyInterop.KeyFromVirtualKey((int)data.vkCode)));
		}
		return CallNextHookEx(hookHandle, nCode, wParam, lParam);
	}
}
