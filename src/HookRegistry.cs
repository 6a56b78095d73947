/*
 * Window and keyboard calls of user32 used by the trainer: the WinEvent hook that reports events of
 * the game's window, and the keyboard state, scan-code mapping and key-to-text translation.
 */
using System;
using System.Runtime.InteropServices;

internal static class HookRegistry
{
	/// <summary>Callback of SetWinEventHook.</summary>
	internal delegate void InputHook(IntPtr hWinEventHook, uint eventType, IntPtr hwnd, int idObject, int idChild, uint dwEventThread, uint dwmsEventTime);

	internal enum MapType : uint
	{
		MAPVK_VK_TO_VSC = 0,
		MAPVK_VSC_TO_VK = 1,
		MAPVK_VK_TO_CHAR = 2,
		MAPVK_VSC_TO_VK_EX = 3
	}

	[DllImport("user32.dll")]
	internal static extern IntPtr SetWinEventHook(uint eventMin, uint eventMax, IntPtr hmodWinEventProc, InputHook lpfnWinEventProc, uint idProcess, uint idThread, uint dwFlags);

	[DllImport("user32.dll")]
	[return: MarshalAs(UnmanagedType.Bool)]
	internal static extern bool UnhookWinEvent(IntPtr hWinEventHook);

	[DllImport("user32.dll")]
	[return: MarshalAs(UnmanagedType.Bool)]
	internal static extern bool GetKeyboardState(byte[] lpKeyState);

	[DllImport("user32.dll")]
	internal static extern short GetAsyncKeyState(int virtualKey);

	[DllImport("user32.dll")]
	internal static extern uint MapVirtualKey(uint uCode, MapType uMapType);

	[DllImport("user32.dll")]
	internal static extern unsafe int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState, char* pwszBuff, int cchBuff, uint wFlags);
}
